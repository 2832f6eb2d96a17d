/*
 * Converts a BitValue to and from a one-byte struct. On export the object also gets an address
 * value and is then passed to the general data object serializer. Instance hands back one lazily
 * created serializer.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_BitValueSerializer : StructureUInt32<KP_BitStruct, BitValue>
    {
        public static KP_BitValueSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_BitValueSerializer();
                }
                return (KP_BitValueSerializer)_myInstance;
            }
        }

        private KP_BitValueSerializer()
        {
        }

        internal override KP_BitStruct? CreateAndFillStruct(BitValue _object )
        {
            // true is written as 1 and false as 0.
            return new KP_BitStruct { value = (byte)(_object.Value ? 1 : 0) };
        }

        internal override void FillObject(BitValue kpObject, KP_BitStruct kpStruct)
        {
            // Only a stored byte of exactly 1 reads back as true; 0 and any other value, such as
            // 2, give false.
            kpObject.Value = kpStruct.value == 1 ? true : false;
        }

        internal override void ExportSubObject(BitValue _object)
        {
            // The serialized form of this bit is read back through serializerPointer and kept as
            // AddressValue, which is set before the object is handed to the data object serializer
            // below.
            _object.AddressValue = serializerPointer.RawDeserialize(Serialize(_object));
            KP_DataObjectSerializer.Instance.Export(_object);
        }
    }
}
