/*
 * Reads and writes Text values as NUL-terminated strings through a lazily created single instance:
 * code page 1252 for TEXT and UTF-16 little-endian for TEXT_UNICODE. The caller passes the
 * encoding type to Deserialize. Deserialize converts position to an index by subtracting
 * BufferOffset and scans at most MaxStringSize bytes for the terminator. Serialize picks the
 * encoding from the Text's own Type and hands the bytes to the base aligned-bytes helper with an
 * alignment of 4.
 */
using System;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_TextSerializer : StructureUInt32<KP_TextStruct, Text>
    {
        private KP_TextSerializer() {}
        public new static KP_TextSerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_TextSerializer();
                return _myInstance as KP_TextSerializer;
            }

        }
        /// <summary>
        /// Limits the terminator scan to 2000 bytes, which is 2000 single-byte characters or 1000
        /// UTF-16 code units.
        /// </summary>
        private static int MaxStringSize { get { return 2000; } }

        #region Public Methods

        internal override KP_TextStruct? CreateAndFillStruct(Text _object)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Protected Methods

        internal override void FillObject(Text kpObject, KP_TextStruct kpStruct)
        {
            throw new NotImplementedException();
        }

        internal Text Deserialize(byte[] data, uint? position, JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.DataObjectType type)
        {

            int beginText = position.HasValue ? (int)(position.Value - BufferOffset) : 0;

            // A position below BufferOffset lies before this buffer and yields an empty Text.
            if(beginText < 0)
            {
                return new Text("");
            }
            int endText = beginText;
            if(type == Enum.DataObjectType.TEXT)
            {
                // Single-byte text ends at the first zero byte.
                while(endText < beginText + MaxStringSize && data[endText] != 0x00)
                {
                    endText++;
                }
            }
            else
            {
                while(endText < beginText + MaxStringSize)
                {
                    // UTF-16 text ends at two zero bytes forming one code unit, so only pairs
                    // starting an even distance from beginText count. With bytes 'A',0,0,1 the
                    // zeros at distances 1 and 2 straddle two units and are skipped. For 'A',0,0,0
                    // the check passes at endText = beginText + 3, and stepping back leaves a
                    // 2-byte length that decodes to "A". The endText > 0 test keeps data[endText -
                    // 1] in range when beginText is 0.
                    if(endText > 0 && ((endText - beginText - 1) % 2 == 0) && data[endText - 1] == 0 && data[endText] == 0)
                    {
                        endText--;
                        break;
                    }
                    endText++;
                }
            }

            // A terminator at the very start gives an empty string rather than null.
            if(endText - beginText == 0)
            {
                return new Text("");
            }
            byte[] textData = new byte[endText - beginText];
            System.Buffer.BlockCopy(data, beginText, textData, 0, (endText - beginText));
            // Decodes with the same encoding the type selected for the scan, so the byte count
            // matches the character width.
            Encoding text_encoding = (type == Enum.DataObjectType.TEXT) ? System.Text.Encoding.GetEncoding(1252) : System.Text.Encoding.Unicode;
            return new Text(text_encoding.GetString(textData));
        }

        internal override byte[] Serialize(Text kpObject)
        {
            // Returns null instead of bytes when there is no text to write or the type is neither
            // encoding.
            if(kpObject == null || kpObject.TextValue == null)
            {
                return null;
            }
            if(kpObject.Type != Enum.DataObjectType.TEXT && kpObject.Type != Enum.DataObjectType.TEXT_UNICODE)
            {
                return null;
            }
            // Type comes from Text, which picks TEXT or TEXT_UNICODE from its content. Deserialize
            // must be given that same type to read the bytes back.
            Encoding text_encoding = (kpObject.Type == Enum.DataObjectType.TEXT) ? System.Text.Encoding.GetEncoding(1252) : System.Text.Encoding.Unicode;
            return ConvertStringToAlignedBytes(kpObject.TextValue, 4, text_encoding);
        }

        internal override void ExportSubObject(Text _object)
        {

        }
        #endregion


    }

}
