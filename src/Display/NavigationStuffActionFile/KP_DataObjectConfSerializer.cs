/*
 * Serializes the configuration record of each display data object, made of a type code, an address
 * and an allocated-zone byte, and it drives the serialization of whatever each record refers to.
 * On export, ExportSubObject either writes the referenced object through its own serializer or
 * packs a small value straight into the address field. CreateAndFillStruct records the address,
 * and non-zero positions are tagged with 0x02000000. UpdatePointerAddresses rewrites each stored
 * address through the matching serializer. On import, InitImport supplies the buffer, Deserialize
 * creates an empty object of the recorded type, and FillObject(byte[], ...) builds a populated
 * one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_DataObjectConfSerializer : StructureUInt32<KP_DataObjectConfStruct, KP_DataObject>
    {
        /// <summary>
        /// Lazily creates the single instance in the base's shared _myInstance field and casts it
        /// back. Every call after the first returns the same object.
        /// </summary>
        public static KP_DataObjectConfSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_DataObjectConfSerializer();
                }

                return (KP_DataObjectConfSerializer) _myInstance;
            }
        }

        /// <summary>
        /// Holds the configuration buffer passed to InitImport. Deserialize reads records from it
        /// whenever a position is supplied.
        /// </summary>
        private byte[] _confBufferToLoad = null;

        private KP_DataObjectConfSerializer() : base()
        {
        }

        /// <summary>
        /// Must precede any position-based Deserialize call. It stores the buffer and lets the base
        /// record bufferOffset, which Deserialize subtracts from absolute positions.
        /// </summary>
        internal void InitImport(uint bufferOffset, byte[] confBuffer)
        {
            this._confBufferToLoad = confBuffer;
            this.InitImport(bufferOffset);
        }

        /// <summary>
        /// Builds the fixed record for one object from its type code and its AddressValue. The zone
        /// byte is set only when the runtime type is exactly AllocatedDataObject; every other type,
        /// subclasses included, writes 0.
        /// </summary>
        internal override KP_DataObjectConfStruct? CreateAndFillStruct(KP_DataObject _object)
        {
            var res = new KP_DataObjectConfStruct();

            res.objectType = (byte) _object.Type;
            res.dataObjectAddress = _object.AddressValue;

            if (typeof (AllocatedDataObject) == _object.GetType())
            {
                res.allocatedZone = (byte)((AllocatedDataObject)_object).AllocatedZoneType;
            }
            else
            {
                res.allocatedZone = 0;
            }

            return res;
        }

        internal override void FillObject(KP_DataObject kpObject, KP_DataObjectConfStruct kpStruct)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Exports whatever the record points at and stores the result in AddressValue. A non-zero
        /// AddressValue means the object was already handled, so a shared object is exported once.
        /// Types are matched by exact runtime type, and an object of any other type gets no export
        /// and keeps AddressValue 0.
        /// </summary>
        internal override void ExportSubObject(KP_DataObject kpObject)
        {
            if (kpObject.AddressValue != 0)
            {
                return;
            }

            // Objects that have their own sections are exported by their serializers, and the
            // position each one receives becomes its address.
            if (typeof(Text) == kpObject.GetType())
            {
                KP_TextSerializer.Instance.Export((Text)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if(typeof(Label) == kpObject.GetType())
            {
                KP_LabelSerializer.Instance.Export((Label)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if(typeof(Image) == kpObject.GetType())
            {
                KP_ImageSerializer.Instance.Export((Image)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof (IoValue) == kpObject.GetType())
            {
                // Small values are stored inline: the serializer's bytes are reinterpreted through
                // serializerPointer as the 32-bit address itself, so no separate section is
                // written. FillObject reverses this with RawSerialize.
                var ser = KP_IOSerializer.Instance;
                kpObject.AddressValue = serializerPointer.RawDeserialize(ser.Serialize((IoValue)kpObject));
            }
            else if (typeof(MemoryValue) == kpObject.GetType())
            {
                var ser = KP_MemorySerializer.Instance;
                kpObject.AddressValue = serializerPointer.RawDeserialize(ser.Serialize((MemoryValue)kpObject));
            }
            else if (typeof(PageParameter) == kpObject.GetType())
            {
                var ser = KP_PageParameterSerializer.Instance;
                kpObject.AddressValue = serializerPointer.RawDeserialize(ser.Serialize((PageParameter)kpObject));
            }
            else if (typeof(BitValue) == kpObject.GetType())
            {
                var ser = KP_BitValueSerializer.Instance;
                kpObject.AddressValue = serializerPointer.RawDeserialize(ser.Serialize((BitValue)kpObject));
            }
            else if (typeof(WordValue) == kpObject.GetType())
            {
                var ser = KP_WordValueSerializer.Instance;
                kpObject.AddressValue = serializerPointer.RawDeserialize(ser.Serialize((WordValue)kpObject));
            }
            else if (typeof (KP_Function) == kpObject.GetType())
            {
                KP_FunctionSerializer.Instance.Export((KP_Function)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof (TemporaryVariable) == kpObject.GetType())
            {
                KP_TemporaryVariableSerializer.Instance.Export((TemporaryVariable)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof(DateSystem) == kpObject.GetType())
            {
                KP_DateSystemSerializer.Instance.Export((DateSystem)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof (TemporaryStrVariable) == kpObject.GetType())
            {
                KP_TemporaryStrVariableSerializer.Instance.Export((TemporaryStrVariable) kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof (AllocatedDataObject) == kpObject.GetType())
            {
                // Allocated objects go to the configuration or memory section according to their
                // zone. Both the data position and the address take the allocated block's
                // position.
                AllocatedDataObject dataObject = (AllocatedDataObject) kpObject;

                if (dataObject.AllocatedZoneType == MemorySpace.Configuration)
                {
                    KP_AllocatedConfSerializer.Instance.Export((AllocatedConf) dataObject.AllocatedSpace);
                }
                else
                {
                    KP_AllocatedMemorySerializer.Instance.Export((AllocatedMemory) dataObject.AllocatedSpace);
                }

                kpObject.DataObjectPosition = dataObject.AllocatedSpace.Position;
                kpObject.AddressValue = dataObject.AllocatedSpace.Position;
            }

            // Cleared for every object after the branches above have copied it into AddressValue,
            // so these two steps must stay in this order.
            kpObject.Position = 0;
        }

        /// <summary>
        /// Keeps only items that are KP_DataObject instances and silently drops the rest, then
        /// exports them as one collection.
        /// </summary>
        internal void Export(ObservableCollection<IDataObject> _objects)
        {
            ObservableCollection<KP_DataObject> dataObjects = new ObservableCollection<KP_DataObject>();

            foreach (IDataObject obj in _objects)
            {
                KP_DataObject uiDataObject = obj as KP_DataObject;
                if (uiDataObject != null)
                {
                    dataObjects.Add(uiDataObject);
                }
            }

            Export(dataObjects);
        }

        /// <summary>
        /// After the base export, a non-zero position is marked with bit 0x02000000, and getAddress
        /// masks it back off by keeping the low 24 bits. A zero position stays zero.
        /// </summary>
        internal override void Export(KP_DataObject kpObject)
        {
            base.Export(kpObject);

            if (kpObject.Position != 0)
            {
                kpObject.Position |= 0x02000000u;
            }
        }

        /// <summary>
        /// Applies the same marking as the single-object overload to every exported item with a
        /// non-zero position, after the base export of the whole list.
        /// </summary>
        internal override void Export(ObservableCollection<KP_DataObject> lstItems)
        {
            base.Export(lstItems);

            foreach (KP_DataObject kpObj in lstItems.Where(kpObj => kpObj.Position != 0))
            {
                kpObj.Position |= 0x02000000u;
            }
        }

        /// <summary>
        /// Rebuilds a fully populated object from a record. Section-backed types are read from data
        /// at the stored address, inline types are decoded from the address bytes themselves,
        /// NOT_DEFINED gives a NullValue, and any unlisted type code returns null.
        /// </summary>
        internal KP_DataObject FillObject(byte[] data, KP_DataObjectConfStruct kpStruct)
        {
            DataObjectType dataObjectType = (DataObjectType) kpStruct.objectType;

            switch (dataObjectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:
                    return KP_TextSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.LABEL:
                    return KP_LabelSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.IMAGE:
                    return KP_ImageSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.IO_VALUE:
                    return KP_IOSerializer.Instance.Deserialize(serializerPointer.RawSerialize(kpStruct.dataObjectAddress), null);

                case DataObjectType.MEMORY_VALUE:
                    return KP_MemorySerializer.Instance.Deserialize(serializerPointer.RawSerialize(kpStruct.dataObjectAddress), null);

                case DataObjectType.DATE_VALUE:
                    return KP_DateSystemSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.PAGE_PARAMETER:
                    return KP_PageParameterSerializer.Instance.Deserialize(serializerPointer.RawSerialize(kpStruct.dataObjectAddress), null);

                case DataObjectType.BIT_FIXED_VALUE:
                    return KP_BitValueSerializer.Instance.Deserialize(serializerPointer.RawSerialize(kpStruct.dataObjectAddress), null);

                case DataObjectType.DWORD_FIXED_VALUE:
                    return KP_WordValueSerializer.Instance.Deserialize(serializerPointer.RawSerialize(kpStruct.dataObjectAddress), null);

                case DataObjectType.CALL_FUNCTION:
                    return KP_FunctionSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.TEMPORARY_VARIABLE:
                    return KP_TemporaryVariableSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.TEMPORARY_STR_VARIABLE:
                    return KP_TemporaryStrVariableSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.NOT_DEFINED:
                    return new NullValue();
            }

            return null;
        }

        /// <summary>
        /// Reads the record from data when no position is given, otherwise from the InitImport
        /// buffer at position minus BufferOffset; for example, position 0x120 with offset 0x100
        /// reads at 0x20. Apart from IMAGE, which is read from data, it returns an empty object of
        /// the recorded type, and unknown codes give null.
        /// </summary>
        internal override KP_DataObject Deserialize(byte[] data, uint? position)
        {
            KP_DataObjectConfStruct kpStruct;

            if (!position.HasValue)
            {
                kpStruct = serializer.RawDeserialize(data);
            }
            else
            {
                kpStruct = serializer.RawDeserialize(this._confBufferToLoad, (int) (position.Value - BufferOffset));
            }

            DataObjectType dataObjectType = (DataObjectType) kpStruct.objectType;

            switch (dataObjectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:
                    return new Text();

                case DataObjectType.LABEL:
                    return new Label();

                case DataObjectType.IMAGE:
                    return KP_ImageSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress);

                case DataObjectType.IO_VALUE:
                    return new IoValue();

                case DataObjectType.MEMORY_VALUE:
                    return new MemoryValue();

                case DataObjectType.DATE_VALUE:
                    return new DateSystem();

                case DataObjectType.PAGE_PARAMETER:
                    return new PageParameter();

                case DataObjectType.BIT_FIXED_VALUE:
                    return new BitValue();

                case DataObjectType.DWORD_FIXED_VALUE:
                    return new WordValue();

                case DataObjectType.CALL_FUNCTION:
                    return new KP_Function();

                case DataObjectType.TEMPORARY_VARIABLE:
                    return new TemporaryVariable();

                case DataObjectType.TEMPORARY_STR_VARIABLE:
                    return new TemporaryStrVariable();

                case DataObjectType.NOT_DEFINED:
                    return new NullValue();
            }

            return null;
        }

        /// <summary>
        /// Turns a stored address into a final one. A record with the Configuration or Memory zone
        /// is resolved by the allocated serializers whatever its object type. Otherwise
        /// section-backed types ask their serializer and NOT_DEFINED yields 0. Inline types fall to
        /// default and keep their value, because their address field holds data.
        /// </summary>
        public static uint GetUpdatedDataObjectAddress(KP_DataObjectConfStruct kpStruct)
        {
            switch (kpStruct.allocatedZone)
            {
                case (byte) MemorySpace.Configuration:
                    return KP_AllocatedConfSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);
                case (byte) MemorySpace.Memory:
                    return KP_AllocatedMemorySerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);
            }

            switch ((DataObjectType) kpStruct.objectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:
                    return KP_TextSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);

                case DataObjectType.LABEL:
                    return KP_LabelSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);

                case DataObjectType.IMAGE:
                    return KP_ImageSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);

                case DataObjectType.DATE_VALUE:
                    return KP_DateSystemSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);

                case DataObjectType.CALL_FUNCTION:
                    return KP_FunctionSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.TEMPORARY_VARIABLE:
                    return KP_TemporaryVariableSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.TEMPORARY_STR_VARIABLE:
                    return KP_TemporaryStrVariableSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.NOT_DEFINED:
                    return 0;

                default:
                    return kpStruct.dataObjectAddress;
            }
        }

        /// <summary>
        /// Strips the 0x02000000 mark before the lookup, so position 0x02000010 is resolved as
        /// 0x10.
        /// </summary>
        internal override uint getAddress(int position)
        {
            return (base.getAddress((int)(position & 0x00ffffff)));
        }

        /// <summary>
        /// Rewrites in place the address field of every stored configuration record. Each byte
        /// array is decoded, its address is replaced through GetUpdatedDataObjectAddress, and the
        /// re-encoded bytes are copied back over the same array, so holders of that array see the
        /// change. It relies on the other serializers' getAddress to map the stored positions.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            foreach (var data in Structure<KP_DataObjectConfStruct>.structures)
            {
                var obj = serializer.RawDeserialize(data.Item2);
                obj.dataObjectAddress = GetUpdatedDataObjectAddress(obj);
                Buffer.BlockCopy(serializer.RawSerialize(obj), 0, data.Item2, 0, data.Item2.Length);
            }
        }
    }
}
