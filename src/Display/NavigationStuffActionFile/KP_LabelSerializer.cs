/*
 * Reads and writes Label names as NUL-terminated code page 1252 strings through a lazily created
 * single instance. Deserialize turns position into an index into data by subtracting BufferOffset,
 * then scans for the terminator. Serialize encodes the name in the same code page and passes it to
 * the base aligned-bytes helper with an alignment of 4.
 */
using System;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_LabelSerializer : StructureUInt32<KP_LabelStruct, Label>
    {
        private KP_LabelSerializer() {}
        public new static KP_LabelSerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_LabelSerializer();
                return _myInstance as KP_LabelSerializer;
            }

        }
        #region Public Methods

        internal override KP_LabelStruct? CreateAndFillStruct(Label kpObject)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Protected Methods

        internal override void FillObject(Label kpObject, KP_LabelStruct kpStruct)
        {
            throw new NotImplementedException();
        }

        internal override Label Deserialize(byte[] data, uint? position)
        {
            // A null position reads from the start of data. Otherwise position is shifted by
            // BufferOffset: position 0x140 with BufferOffset 0x100 starts at index 0x40.
            int beginLabel = position.HasValue ? (int)(position.Value - BufferOffset) : 0;

            int endLabel = beginLabel;
            // Stops at the first zero byte or after 100 bytes, so longer names are cut to 100
            // characters. For bytes 'O','K',0 at beginLabel, endLabel stops at beginLabel + 2 and
            // the label is "OK".
            while(endLabel < beginLabel + 100 && data[endLabel] != 0x00)
            {
                endLabel++;
            }
            // A zero byte right at the start gives an empty name rather than a null one.
            if(endLabel - beginLabel == 0)
            {
                return new Label("");
            }
            byte[] labelData = new byte[endLabel - beginLabel];
            System.Buffer.BlockCopy(data, beginLabel, labelData, 0, (endLabel - beginLabel));
            return new Label(Encoding.GetEncoding(1252).GetString(labelData));
        }

        internal override byte[] Serialize(Label kpObject)
        {
            return ConvertStringToAlignedBytes(kpObject.Name, 4, Encoding.GetEncoding(1252));
        }

        internal override void ExportSubObject(Label _object)
        {

        }
        #endregion


    }
}
