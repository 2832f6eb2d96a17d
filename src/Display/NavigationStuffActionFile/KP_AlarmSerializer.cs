using System;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// KP_Object serializer
    /// </summary>
    internal class KP_AlarmSerializer : StructureUInt32<KP_AlarmStruct, KP_Alarm>
    {
        /// <summary>
        /// Gets the only one instance of this serializer
        /// </summary>
        public static KP_AlarmSerializer Instance
        {
            get
            {
                // The instance is created lazily, so all exports share one serializer and its
                // accumulated structures.
                if (_myInstance == null)
                {
                    _myInstance = new KP_AlarmSerializer();
                }

                return (KP_AlarmSerializer)_myInstance;
            }
        }

        /// <summary>
        /// Privacy constructor.
        /// </summary>
        private KP_AlarmSerializer()
        {
        }

        /// <summary>
        /// Creates and fills the structure from KP_Zone
        /// </summary>
        /// <param name="kpObject">The KP object.</param>
        /// <returns>The resulting structure</returns>
        internal override KP_AlarmStruct? CreateAndFillStruct(KP_Alarm kpObject)
        {
            // A null alarm exports nothing. A missing Bit or Message is stored as a zero address.
            if (kpObject == null) return null;
            KP_AlarmStruct structure = new KP_AlarmStruct
                                           {
                                               alarmBitAddress = kpObject.Bit == null ? 0 : kpObject.Bit.Position,
                                               alarmMessageAddress = kpObject.Message == null ? 0 : kpObject.Message.Position
                                           };

            return structure;
        }

        /// <summary>
        /// Not used: Deserialize reads the bit and the message from the whole buffer.
        /// </summary>
        internal override void FillObject(KP_Alarm kpObject, KP_AlarmStruct kpStruct)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Export deep and sub object (Zone mainly)
        /// </summary>
        /// <param name="kpObject">The KP object.</param>
        internal override void ExportSubObject(KP_Alarm kpObject)
        {
            if (kpObject == null) return;
            // The casts to KP_DataObject throw if Bit or Message is some other IDataObject
            // implementation. A missing Bit or Message exports nothing.
            if (kpObject.Bit != null)
                KP_DataObjectSerializer.Instance.Export((KP_DataObject)kpObject.Bit);
            if (kpObject.Message != null)
                KP_DataObjectSerializer.Instance.Export((KP_DataObject)kpObject.Message);
        }

        /// <summary>
        /// Deserializes the specified serialized data to a KP Image
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <param name="position">The position of the object in the buffer</param>
        /// <returns>The KP Base.</returns>
        internal override KP_Alarm Deserialize(byte[] data, uint? position)
        {
            KP_Alarm kpObject = new KP_Alarm();
            // The buffer index is the absolute position minus BufferOffset, or 0 when no position
            // is given.
            KP_AlarmStruct structure = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);
            KP_DataObjectSerializer datObjSerializer = KP_DataObjectSerializer.Instance;
            // A zero address means no bit was stored, so Bit stays null.
            if (structure.alarmBitAddress != 0)
            {
                kpObject.Bit = datObjSerializer.Deserialize(data, structure.alarmBitAddress);
            }

            if (structure.alarmMessageAddress != 0)
            {
                kpObject.Message = datObjSerializer.Deserialize(data, structure.alarmMessageAddress);
            }

            return kpObject;
        }

        /// <summary>
        /// Sets a new value to all Position fields of KP_Alarms
        /// This method should be called only on AlarmApplication
        /// after Structure and Sub-Structure were created.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            // Both pointers are remapped through the data object serializer, so that serializer's
            // layout must be finished first.
            foreach (Structure<KP_AlarmStruct>.Pair<ulong, byte[]> data in structures)
            {
                KP_AlarmStruct original = serializer.RawDeserialize(data.Item2);
                original.alarmBitAddress = KP_DataObjectSerializer.Instance.getAddress((int)original.alarmBitAddress);
                original.alarmMessageAddress = KP_DataObjectSerializer.Instance.getAddress((int)original.alarmMessageAddress);
                // The rewritten struct overwrites the stored bytes for the full length of the
                // existing array.
                Buffer.BlockCopy(serializer.RawSerialize(original), 0, data.Item2, 0, data.Item2.Length);
            }
        }
    }
}
