/*
 * Converts TemporaryVariable objects to and from a structure holding a 7-byte name field and a
 * one-byte index, through a lazily created single instance. A null object gives a null structure
 * on write and is ignored on read.
 */
using System;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_TemporaryVariableSerializer : StructureUInt32<KP_TemporaryVariableStruct, TemporaryVariable>
    {
        private KP_TemporaryVariableSerializer() {}
        public new static KP_TemporaryVariableSerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_TemporaryVariableSerializer();
                return _myInstance as KP_TemporaryVariableSerializer;
            }

        }
        #region Public Methods

        internal override KP_TemporaryVariableStruct? CreateAndFillStruct(TemporaryVariable kpObject)
        {
            if(kpObject == null) return null;

            KP_TemporaryVariableStruct st = new KP_TemporaryVariableStruct();
            // The name goes into a fixed 7-byte field, so FillObject reads it back from that
            // field's full width.
            st.name = ConvertStringToBytes(kpObject.Name, 7);
            // Index must fit the one-byte field. Values of 256 and up raise
            // StructureSerializerException rather than wrapping to a smaller index that could
            // match another variable.
            if(kpObject.Index > 255)
            {
                throw new StructureSerializerException();
            }
            st.index = (byte)kpObject.Index;
            return st;
        }
        #endregion

        #region Protected Methods

        internal override void FillObject(TemporaryVariable kpObject, KP_TemporaryVariableStruct kpStruct)
        {
            if(kpObject == null) return;

            // The name is read back from all 7 bytes, and the padding bytes are removed.
            kpObject.Name = Encoding.ASCII.GetString(kpStruct.name).TrimEnd('\0');
            kpObject.Index = kpStruct.index;
        }

        internal override void ExportSubObject(TemporaryVariable kpObject)
        {
            
        }
        #endregion


    }
}
