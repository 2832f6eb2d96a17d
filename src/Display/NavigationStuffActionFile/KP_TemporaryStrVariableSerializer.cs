/*
 * Converts TemporaryStrVariable objects to and from a record with a 7-byte name field and a
 * one-byte index. The index comes from TemporaryStrVariable.UpdateTemporaryVariableId. Nothing
 * else is referenced, so ExportSubObject is empty.
 */
using System;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_TemporaryStrVariableSerializer : StructureUInt32<KP_TemporaryStrVariableStruct, TemporaryStrVariable>
    {
        /// <summary>
        /// Lazily creates the one shared instance and casts it back from the base field.
        /// </summary>
        public static KP_TemporaryStrVariableSerializer Instance
        {
            get
            {

                if (_myInstance == null)
                {
                    _myInstance = new KP_TemporaryStrVariableSerializer();
                }

                return (KP_TemporaryStrVariableSerializer) _myInstance;
            }
        }

        private KP_TemporaryStrVariableSerializer()
        {
        }

        /// <summary>
        /// Null input returns no record. An Index above 255 throws StructureSerializerException, so
        /// a 257th distinct name, which is numbered 256, cannot be written.
        /// </summary>
        internal override KP_TemporaryStrVariableStruct? CreateAndFillStruct(TemporaryStrVariable kpObject)
        {
            if (kpObject == null)
            {
                return null;
            }

            var res = new KP_TemporaryStrVariableStruct();

            res.name = ConvertStringToBytes(kpObject.Name, 7);
            if (kpObject.Index > byte.MaxValue)
            {
                throw new StructureSerializerException();
            }

            res.index = (byte)kpObject.Index;

            return res;
        }

        internal override void FillObject(TemporaryStrVariable kpObject, KP_TemporaryStrVariableStruct kpStruct)
        {
            if (kpObject == null)
            {
                return;
            }

            // The name is decoded as ASCII from the fixed 7-byte field, and the padding bytes are
            // removed.
            kpObject.Name = Encoding.ASCII.GetString(kpStruct.name).TrimEnd('\0');
            // The byte index widens back to int with no loss.
            kpObject.Index = kpStruct.index;
        }

        internal override void ExportSubObject(TemporaryStrVariable kpObject)
        {
        }
    }
}
