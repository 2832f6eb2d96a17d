/*
 * Serializes date/time display objects into records holding the date format, the time format and
 * the address of the date/time text. ExportSubObject exports the text's AllocatedMemory, and
 * CreateAndFillStruct records its Position. UpdatePointerAddresses later rewrites that field in
 * each stored record through KP_AllocatedMemorySerializer.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_DateSystemSerializer : StructureUInt32<KP_DateStruct, DateSystem>
    {
        /// <summary>
        /// Lazily created single instance, shared through the base's _myInstance field.
        /// </summary>
        public static KP_DateSystemSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_DateSystemSerializer();
                }

                return (KP_DateSystemSerializer) _myInstance;
            }
        }

        private KP_DateSystemSerializer() : base()
        {
        }

        /// <summary>
        /// Both formats are narrowed to single bytes. The text address is the AllocatedMemory
        /// position at this moment, before UpdatePointerAddresses rewrites it.
        /// </summary>
        internal override KP_DateStruct? CreateAndFillStruct(DateSystem kpObject)
        {
            KP_DateStruct kpStruct = new KP_DateStruct()
                                     {
                                         dateFormat = (byte) kpObject.DateFormat,
                                         timeFormat = (byte) kpObject.TimeFormat,
                                         dateTimeTextAddress = kpObject.DateTimeText.Position
                                     };
            return kpStruct;
        }

        /// <summary>
        /// Restores only the two formats; the text address in the record is not read back.
        /// </summary>
        internal override void FillObject(DateSystem kpObject, KP_DateStruct kpStruct)
        {
            kpObject.DateFormat = (DateFormat) kpStruct.dateFormat;
            kpObject.TimeFormat = (TimeFormat) kpStruct.timeFormat;
        }

        internal override void ExportSubObject(DateSystem kpObject)
        {
            if (kpObject == null)
            {
                return;
            }

            if (kpObject.DateTimeText != null)
            {
                KP_AllocatedMemorySerializer.Instance.Export(kpObject.DateTimeText);
            }
        }

        /// <summary>
        /// Each stored record's bytes are decoded, the address is replaced, and the result is
        /// copied back into the same array.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            foreach (var data in Structure<KP_DateStruct>.structures)
            {
                var obj = serializer.RawDeserialize(data.Item2);
                obj.dateTimeTextAddress = KP_AllocatedMemorySerializer.Instance.getAddress((int)obj.dateTimeTextAddress);
                System.Buffer.BlockCopy(serializer.RawSerialize(obj), 0, data.Item2, 0, data.Item2.Length);
            }
        }
    }
}
