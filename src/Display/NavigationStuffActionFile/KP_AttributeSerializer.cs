using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// KP_Object serializer
    /// </summary>
    internal class KP_AttributeSerializer : StructureUInt32<KP_AttributeStruct, KP_Attribute>
    {
        /// <summary>
        /// Gets the only one instance of this serializer
        /// </summary>
        public static KP_AttributeSerializer Instance
        {
            get
            {
                // The instance is created lazily as a shared singleton.
                if (_myInstance == null)
                {
                    _myInstance = new KP_AttributeSerializer();
                }

                return (KP_AttributeSerializer)_myInstance;
            }
        }

        /// <summary>
        /// Privacy constructor.
        /// </summary>
        private KP_AttributeSerializer()
        {
        }

        /// <summary>
        /// Creates and fills the structure from KP_Zone
        /// </summary>
        /// <param name="kpObject">The KP object.</param>
        /// <returns>The resulting structure</returns>
        internal override KP_AttributeStruct? CreateAndFillStruct(KP_Attribute kpObject)
        {
            if (kpObject == null) return null;
            KP_AttributeStruct structure = new KP_AttributeStruct();
            // A missing data object is written as address 0, which Deserialize reads back as none.
            if (kpObject.DataObject != null)
                structure.dataObjectAddress = kpObject.DataObject.Position;
            else
                structure.dataObjectAddress = 0;
            structure.type = (byte)kpObject.Type;

            return structure;
        }

        /// <summary>
        /// Fills the object from struct.
        /// </summary>
        /// <param name="kpObject">The KP Object.</param>
        /// <param name="kpStruct">The KP Structure.</param>
        internal override void FillObject(KP_Attribute kpObject, KP_AttributeStruct kpStruct)
        {
            if (kpObject == null) return;
            kpObject.Type = (KP_AttributeTypeEnum)kpStruct.type;
        }

        /// <summary>
        /// Export deep and sub object (Zone mainly)
        /// </summary>
        /// <param name="kpObject">The KP object.</param>
        internal override void ExportSubObject(KP_Attribute kpObject)
        {
            if (kpObject == null) return;
            // The cast throws for any other IDataObject implementation. A null DataObject is
            // passed on as null.
            KP_DataObjectSerializer.Instance.Export((KP_DataObject)kpObject.DataObject);
        }

        /// <summary>
        /// Deserializes the specified serialized data to a KP Image
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <param name="position">The position of the object in the buffer</param>
        /// <returns>The KP Base.</returns>
        internal override KP_Attribute Deserialize(byte[] data, uint? position)
        {
            KP_Attribute kpObject = new KP_Attribute();
            // Absolute position minus BufferOffset gives the index into data, or 0 when no
            // position is given.
            KP_AttributeStruct structure = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);
            FillObject(kpObject, structure);
            if (structure.dataObjectAddress != 0)
            {
                KP_DataObjectSerializer datObjSerializer = KP_DataObjectSerializer.Instance;
                kpObject.DataObject = datObjSerializer.Deserialize(data, structure.dataObjectAddress);
            }
            return kpObject;
        }

        /// <summary>
        /// Sets a new value to all Position fields of KP_DataObjects
        /// This method should be called only on MasterApplication (for the None) and AlarmApplication
        /// after Structure and Sub-Structure were created.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            foreach (Structure<KP_AttributeStruct>.Pair<ulong, byte[]> data in structures)
            {
                KP_AttributeStruct original = serializer.RawDeserialize(data.Item2);
                // This is also called for a zero address, so getAddress decides what 0 maps to.
                // The data object layout must already exist.
                original.dataObjectAddress = KP_DataObjectSerializer.Instance.getAddress((int)original.dataObjectAddress);
                // The write-back is sized to the stored array.
                Buffer.BlockCopy(serializer.RawSerialize(original), 0, data.Item2, 0, data.Item2.Length);
            }
        }
    }
}
