/*
 * Writes and reads the records that describe a display data object: a type byte, an address field
 * and an allocated-zone byte held in KP_DataObjectStruct. On export, ExportSubObject first writes
 * what the record points to through that type's own serializer. For the small value types it
 * instead packs the value's bytes straight into the address field. The Export overloads send
 * allocated objects to the configuration or memory data-object serializers and everything else to
 * the base class. On import, InitImport must set the zone offsets before Deserialize routes
 * positions by them and dispatches on the type byte, and UpdatePointerAddresses later rewrites
 * every stored record's address through GetUpdatedDataObjectAddress.
 */
using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;


namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// Singleton serializer pairing KP_DataObject with KP_DataObjectStruct as its binary record.
    /// </summary>
    internal class KP_DataObjectSerializer : StructureUInt32<KP_DataObjectStruct, KP_DataObject>
    {
        /// <summary>
        /// Start of the configuration zone on import; set only by the three-argument InitImport and
        /// read by Deserialize to route positions to KP_DataObjectConfSerializer.
        /// </summary>
        private uint _configurationOffset;
        /// <summary>
        /// Start of the memory zone on import, tested before the configuration offset. Both offsets
        /// stay 0 until InitImport runs, and with 0 here every non-null position would go to the
        /// memory serializer, so InitImport must come first.
        /// </summary>
        private uint _memoryOffset;
        /// <summary>
        /// Private, so the only instance is the one handed out by Instance.
        /// </summary>
        private KP_DataObjectSerializer(): base(){}
        
        /// <summary>
        /// Creates the serializer on first access and returns the same object, kept in _myInstance,
        /// on every later access.
        /// </summary>
        public static KP_DataObjectSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_DataObjectSerializer();
                }

                return (KP_DataObjectSerializer) _myInstance; // cast to this object type
            }
        }

        /// <summary>
        /// The address field is copied from AddressValue as ExportSubObject left it. The zone byte
        /// is AllocatedZoneType only when the runtime type is exactly AllocatedDataObject. A
        /// subclass of it, or any other type, gets zone 0, which Deserialize and
        /// GetUpdatedDataObjectAddress read as not allocated.
        /// </summary>
        internal override KP_DataObjectStruct? CreateAndFillStruct(KP_DataObject _object)
        {
            KP_DataObjectStruct dataObjectStruct = new KP_DataObjectStruct();
            dataObjectStruct.objectType = (byte)_object.Type;
            dataObjectStruct.dataObjectAddress = _object.AddressValue;
            dataObjectStruct.allocatedZone = _object.GetType() == typeof(AllocatedDataObject) ? (byte)((AllocatedDataObject)_object).AllocatedZoneType : (byte)0;

            return dataObjectStruct;
        }

        /// <summary>
        /// Fills AddressValue, the field CreateAndFillStruct copies into the record. A nonzero
        /// AddressValue marks an object already handled, so a second call for it does nothing.
        /// Every branch tests the exact runtime type, so a subclass of a listed type matches no
        /// branch and keeps address 0.
        /// </summary>
        internal override void ExportSubObject(KP_DataObject kpObject)
        {
            if (kpObject.AddressValue != 0)
                return;
            
            // Text, Label, Image, KP_Function, TemporaryVariable, DateSystem and
            // TemporaryStrVariable share one pattern: their serializer exports the object, then
            // its Position becomes both DataObjectPosition and the record's address.
            if (kpObject.GetType() == typeof(Text))
            {
                KP_TextSerializer.Instance.Export((Text) kpObject);
                kpObject.DataObjectPosition = kpObject.Position;
                kpObject.AddressValue = kpObject.Position;
            }
            else
            {
                if (kpObject.GetType() == typeof(Label))
                {
                    KP_LabelSerializer.Instance.Export((Label) kpObject);
                    kpObject.DataObjectPosition = kpObject.Position;
                    kpObject.AddressValue = kpObject.Position;
                }
                else
                {
                    if (kpObject.GetType() == typeof(Image))
                    {
                        KP_ImageSerializer.Instance.Export((Image) kpObject);
                        kpObject.DataObjectPosition = kpObject.Position;
                        kpObject.AddressValue = kpObject.Position;
                    }
                    else
                    {
                        if (kpObject.GetType() == typeof(IoValue))
                        {
                            // IoValue, MemoryValue, PageParameter, BitValue and WordValue are
                            // written nowhere else. The value is serialized to bytes, and
                            // serializerPointer reinterprets them as the address field, so the
                            // record carries the value itself. FillObject decodes it back the same
                            // way.
                            KP_IOSerializer value = KP_IOSerializer.Instance;
                            kpObject.AddressValue = serializerPointer.RawDeserialize(value.Serialize((IoValue)kpObject));
                        }
                        else
                        {
                            if (kpObject.GetType() == typeof(MemoryValue))
                            {
                                KP_MemorySerializer value = KP_MemorySerializer.Instance;
                                kpObject.AddressValue = serializerPointer.RawDeserialize(value.Serialize((MemoryValue)kpObject));
                            }
                            else
                            {
                                if (kpObject.GetType() == typeof(PageParameter))
                                {
                                    KP_PageParameterSerializer value = KP_PageParameterSerializer.Instance;
                                    kpObject.AddressValue = serializerPointer.RawDeserialize(value.Serialize((PageParameter)kpObject));
                                }
                                else
                                {
                                    if (kpObject.GetType() == typeof(BitValue))
                                    {
                                        KP_BitValueSerializer value = KP_BitValueSerializer.Instance;
                                        kpObject.AddressValue = serializerPointer.RawDeserialize(value.Serialize((BitValue)kpObject));
                                    }
                                    else
                                    {
                                        if (kpObject.GetType() == typeof(WordValue))
                                        {
                                            KP_WordValueSerializer value = KP_WordValueSerializer.Instance;
                                            kpObject.AddressValue = serializerPointer.RawDeserialize(value.Serialize((WordValue)kpObject));
                                        }
                                        else
                                        {
                                            if (kpObject.GetType() == typeof(KP_Function))
                                            {
                                                KP_FunctionSerializer.Instance.Export((KP_Function) kpObject);
                                                kpObject.DataObjectPosition = kpObject.Position;
                                                kpObject.AddressValue = kpObject.Position;
                                            }
                                            else
                                            {
                                                if (kpObject.GetType() == typeof(TemporaryVariable))
                                                {
                                                    KP_TemporaryVariableSerializer.Instance.Export(
                                                        (TemporaryVariable) kpObject);
                                                    kpObject.DataObjectPosition = kpObject.Position;
                                                    kpObject.AddressValue = kpObject.Position;
                                                }
                                                else
                                                {
                                                    if (kpObject.GetType() == typeof(DateSystem))
                                                    {
                                                        KP_DateSystemSerializer.Instance.Export(
                                                            (DateSystem) kpObject);
                                                        kpObject.DataObjectPosition = kpObject.Position;
                                                        kpObject.AddressValue = kpObject.Position;

                                                    }
                                                    else
                                                        if (kpObject.GetType() == typeof(TemporaryStrVariable))
                                                        {
                                                            KP_TemporaryStrVariableSerializer.Instance.Export(
                                                                (TemporaryStrVariable)kpObject);
                                                            kpObject.DataObjectPosition = kpObject.Position;
                                                            kpObject.AddressValue = kpObject.Position;

                                                        }
                                                        else
                                                        {
                                                            if (kpObject.GetType() == typeof(AllocatedDataObject))
                                                            {
                                                                // An allocated object writes its allocated space
                                                                // rather than itself; any zone other than
                                                                // Configuration goes to the allocated-memory
                                                                // serializer.
                                                                if (((AllocatedDataObject)kpObject).AllocatedZoneType == MemorySpace.Configuration)
                                                                {
                                                                    KP_AllocatedConfSerializer.Instance.Export(
                                                                        (AllocatedConf)((AllocatedDataObject)kpObject).AllocatedSpace);
                                                                }
                                                                else
                                                                {
                                                                    KP_AllocatedMemorySerializer.Instance.Export(
                                                                        (AllocatedMemory)((AllocatedDataObject)kpObject).AllocatedSpace);
                                                                }
                                                                // The record then points at the allocated space's
                                                                // Position, not at the AllocatedDataObject.
                                                                kpObject.DataObjectPosition = ((AllocatedDataObject)kpObject).AllocatedSpace.Position;
                                                                kpObject.AddressValue = ((AllocatedDataObject)kpObject).AllocatedSpace.Position;
                                                            }
                                                        }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs for every object that got past the early return, matched or not, so Position is
            // cleared once the address has been taken from it.
            kpObject.Position = 0;
        }

        /// <summary>
        /// Entry point for mixed collections such as KP_Function.Parameters.
        /// </summary>
        internal void Export(ObservableCollection<IDataObject> _objects)
        {
            // A single KP_DataObject item is exported on its own, without the list path below.
            if (_objects.Count == 1 && _objects[0] is KP_DataObject)
            {
               Export((KP_DataObject)_objects[0]);
               return;
            }
            
            // Items that are not KP_DataObject, nulls included, are dropped, so a single
            // non-KP_DataObject item ends up as an empty list.
            ObservableCollection<KP_DataObject> toListToKp_dataObjects = new ObservableCollection<KP_DataObject>();
            
            foreach (IDataObject iObj in _objects)
            {
                KP_DataObject kpObj = iObj as KP_DataObject;
                if (kpObj != null)
                    toListToKp_dataObjects.Add(kpObj);
            }
            Export(toListToKp_dataObjects);
        }
        
        /// <summary>
        /// Routes by DataObjectZoneType, a different property from the AllocatedZoneType written
        /// into the zone byte. Only an exact AllocatedDataObject in the configuration or memory
        /// zone goes to that zone's data-object serializer; everything else goes to the base
        /// Export.
        /// </summary>
        internal override void Export(KP_DataObject kpObject)
        {
            if (kpObject.GetType() == typeof(AllocatedDataObject) && ((AllocatedDataObject)kpObject).DataObjectZoneType == MemorySpace.Configuration)
            {
                KP_DataObjectConfSerializer.Instance.Export(kpObject);
            }
            else
            {
                if (kpObject.GetType() == typeof(AllocatedDataObject) && ((AllocatedDataObject)kpObject).DataObjectZoneType == MemorySpace.Memory)
                {
                    KP_DataObjectMemorySerializer.Instance.Export(kpObject);
                }
                else
                {
                    base.Export(kpObject);
                }
            }
        }

        /// <summary>
        /// Decides for the whole list at once: one configuration-zone allocated object sends every
        /// item, Text or value objects included, to KP_DataObjectConfSerializer, and configuration
        /// wins over memory. For example, a Text, a memory-zone AllocatedDataObject and a
        /// configuration-zone AllocatedDataObject all go to the configuration serializer. With no
        /// allocated object, the list goes to the base Export.
        /// </summary>
        internal override void Export(ObservableCollection<KP_DataObject> lstItems)
        {
            bool flagForConf = false;
            bool flagForMemory = false;
            foreach (KP_DataObject kpObject in lstItems)
            {
                if (kpObject.GetType() == typeof(AllocatedDataObject))
                {
                    // Zones other than Configuration and Memory set neither flag.
                    switch (((AllocatedDataObject) kpObject).DataObjectZoneType)
                    {
                        case MemorySpace.Configuration:
                            flagForConf = true;
                            break;

                        case MemorySpace.Memory:
                            flagForMemory = true;
                            break;
                    }
                }
            }
            if (flagForConf)
            {
                KP_DataObjectConfSerializer.Instance.Export(lstItems);
            }
            else if (flagForMemory)
            {
                    KP_DataObjectMemorySerializer.Instance.Export(lstItems);
            }
            else
            {
                base.Export(lstItems);
            }
        }

        /// <summary>
        /// Not used: the record is read through FillObject(byte[], KP_DataObjectStruct), which
        /// needs the whole buffer.
        /// </summary>
        internal override void FillObject(KP_DataObject kpObject, KP_DataObjectStruct kpStruct)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds an object from a record already read, following its address through data. Unlike
        /// Deserialize, it ignores the zone byte, so it makes no empty objects. The five value
        /// types are decoded from the address field itself: RawSerialize turns it back into bytes,
        /// and the value serializer receives those bytes with a null position.
        /// </summary>
        internal KP_DataObject FillObject(byte[] data, KP_DataObjectStruct kpStruct)
        {
            switch ((DataObjectType) kpStruct.objectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:
                    // A null object is written as a zeroed record (TEXT at address 0), so address 0
                    // reads back as no object.
                    return kpStruct.dataObjectAddress == 0 ? null : KP_TextSerializer.Instance.Deserialize(data, kpStruct.dataObjectAddress, (DataObjectType)kpStruct.objectType);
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
                // NOT_DEFINED yields a NullValue object rather than null, while a type byte
                // outside the listed cases yields null.
                case DataObjectType.NOT_DEFINED:
                    return new NullValue();
                default:
                    return null;
            }
        }

        internal override KP_DataObject Deserialize(byte[] data, uint? position)
        {
            // With, say, a configuration offset of 0x1000 and a memory offset of 0x2000, position
            // 0x2400 is read by the memory data-object serializer, 0x1800 by the configuration
            // one, and 0x0800 here.
            if (position != null )
            {
                if (position >= _memoryOffset)
                {
                    return KP_DataObjectMemorySerializer.Instance.Deserialize(data, position);
                }
                if (position >= _configurationOffset)
                {
                    return KP_DataObjectConfSerializer.Instance.Deserialize(data, position);
                }
            }

            // The position is shifted by BufferOffset to index into data; a null position reads
            // from index 0.
            KP_DataObjectStruct dataObjectStruct = serializer.RawDeserialize(data, (position != null) ? (int)(position.Value - BufferOffset) : 0);

            // A nonzero zone byte comes only from an exact AllocatedDataObject, and then only an
            // empty object of the record's type is returned, without following the address. With
            // zone 0, the referenced types follow dataObjectAddress, while the five value types
            // are read with the record's own position.
            switch ((DataObjectType) dataObjectStruct.objectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:
                    return dataObjectStruct.allocatedZone !=0 ?new Text():
                            KP_TextSerializer.Instance.Deserialize(data, dataObjectStruct.dataObjectAddress, (DataObjectType)dataObjectStruct.objectType);
                case DataObjectType.LABEL:
                    return dataObjectStruct.allocatedZone !=0 ?new Label():
                            KP_LabelSerializer.Instance.Deserialize(data, dataObjectStruct.dataObjectAddress);
                case DataObjectType.IMAGE:
                    return dataObjectStruct.allocatedZone != 0 ? new Image() : KP_ImageSerializer.Instance.Deserialize(data, dataObjectStruct.dataObjectAddress);
                case DataObjectType.IO_VALUE:
                    return dataObjectStruct.allocatedZone != 0 ? new IoValue() : KP_IOSerializer.Instance.Deserialize(data, position);
                case DataObjectType.MEMORY_VALUE:
                    return dataObjectStruct.allocatedZone != 0 ? new MemoryValue() : KP_MemorySerializer.Instance.Deserialize(data, position);
                case DataObjectType.DATE_VALUE:
                    return dataObjectStruct.allocatedZone !=0 ?new DateSystem():KP_DateSystemSerializer.Instance.Deserialize(data, dataObjectStruct.dataObjectAddress);
                case DataObjectType.PAGE_PARAMETER:
                    return dataObjectStruct.allocatedZone != 0 ? new PageParameter() : KP_PageParameterSerializer.Instance.Deserialize(data, position);
                case DataObjectType.BIT_FIXED_VALUE:
                    return dataObjectStruct.allocatedZone != 0 ? new BitValue() : KP_BitValueSerializer.Instance.Deserialize(data, position);
                case DataObjectType.DWORD_FIXED_VALUE:
                    return dataObjectStruct.allocatedZone != 0 ? new WordValue() : KP_WordValueSerializer.Instance.Deserialize(data, position);
                case DataObjectType.CALL_FUNCTION:
                    return dataObjectStruct.allocatedZone !=0 ?new KP_Function(): KP_FunctionSerializer.Instance.Deserialize(data, dataObjectStruct.dataObjectAddress);
                case DataObjectType.TEMPORARY_VARIABLE:
                    return dataObjectStruct.allocatedZone !=0 ?new TemporaryVariable():KP_TemporaryVariableSerializer.Instance.Deserialize(data, dataObjectStruct.dataObjectAddress);
                case DataObjectType.TEMPORARY_STR_VARIABLE:
                    return dataObjectStruct.allocatedZone !=0 ?new TemporaryStrVariable():KP_TemporaryStrVariableSerializer.Instance.Deserialize(data, dataObjectStruct.dataObjectAddress);
                case DataObjectType.NOT_DEFINED:
                    return new NullValue();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Translates a record's address as written at export into its final address by asking the
        /// serializer that owns the target. Zone byte 2 goes to KP_AllocatedConfSerializer and 1 to
        /// KP_AllocatedMemorySerializer before the type is looked at.
        /// </summary>
        public static uint GetUpdatedDataObjectAddress(KP_DataObjectStruct kpStruct)
        {
            switch (kpStruct.allocatedZone)
            {
              case 2:
                return KP_AllocatedConfSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);
              case 1:
                return KP_AllocatedMemorySerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);
                default:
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
                            return KP_FunctionSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);
                        case DataObjectType.TEMPORARY_VARIABLE:
                            return KP_TemporaryVariableSerializer.Instance.getAddress((int) kpStruct.dataObjectAddress);
                        case DataObjectType.TEMPORARY_STR_VARIABLE:
                            return KP_TemporaryStrVariableSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);
                        // NOT_DEFINED records point nowhere and get 0.
                        case DataObjectType.NOT_DEFINED:
                            return 0;
                        // The five value types, and any type not listed, keep the address field
                        // unchanged; for the value types it holds the packed value, not a
                        // position, so translating it would change the value.
                        default:
                            return kpStruct.dataObjectAddress;
                    }
            }
        }

        /// <summary>
        /// Records the zone offsets Deserialize routes by, then runs the base InitImport with the
        /// application offset.
        /// </summary>
        internal void InitImport(uint applicationOffset, uint configurationOffset, uint memoryOffset)
        {
            _configurationOffset = configurationOffset;
            _memoryOffset = memoryOffset;
            InitImport(applicationOffset);
        }

        /// <summary>
        /// The memory bit is tested first, so 0x03000010 goes to the memory data-object serializer,
        /// 0x02000010 to the configuration one and 0x00000010 to the base getAddress.
        /// </summary>
        internal override uint getAddress(int position)
        {
            if ((position & 0x01000000) == 0x01000000)
            {
                return KP_DataObjectMemorySerializer.Instance.getAddress(position);                
            }

            if ((position & 0x02000000) == 0x02000000)
            {
              return KP_DataObjectConfSerializer.Instance.getAddress(position);                
            }

            return base.getAddress(position);
        }

        /// <summary>
        /// Rewrites in place the address field of every record held in
        /// Structure&lt;KP_DataObjectStruct&gt;.structures, each entry's Item2 being the record's
        /// byte array.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            foreach (var p in Structure<KP_DataObjectStruct>.structures)
            {
                KP_DataObjectStruct structCh = serializer.RawDeserialize(p.Item2);
                structCh.dataObjectAddress = GetUpdatedDataObjectAddress(structCh);
                // Copying back over the same array means every holder of that array sees the new
                // address; the copy length is the array's own length.
                Buffer.BlockCopy(serializer.RawSerialize(structCh), 0, p.Item2, 0, p.Item2.Length);
            }
        }
    }
}
