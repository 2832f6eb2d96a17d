/*
 * Converts keypad display data objects to and from a fixed-layout structure holding a type byte, a
 * 32-bit address and an allocated-zone byte, stored through the StructureUInt32 base. On export,
 * ExportSubObject writes each object's content through the serializer for its exact type. It then
 * records either where that content landed or, for small values, the value itself packed into the
 * address field. Export tags nonzero positions with bit 24, and UpdatePointerAddresses later
 * rewrites every stored address through GetUpdatedDataObjectAddress. On import, InitImport must
 * run first so Deserialize can read structures from the configuration buffer, and
 * FillObject(byte[], ...) rebuilds objects with their content.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    //KP = KeyPad stuff

    internal class KP_DataObjectMemorySerializer : StructureUInt32<KP_DataObjectMemoryStruct, KP_DataObject>
    {
        /// <summary>
        /// Configuration buffer set by InitImport; Deserialize reads from it whenever a position is
        /// given, so it must be set before such calls.
        /// </summary>
        private byte[] _memoryBufferToLoad;

        /// <summary>
        /// Prevents a default instance of the <see cref="KP_DataObjectMemorySerializer" /> class from being created.
        /// </summary>
        private KP_DataObjectMemorySerializer()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static KP_DataObjectMemorySerializer Instance
        {
            // Lazily creates the single instance on first access and returns the same one
            // afterwards.
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_DataObjectMemorySerializer();
                }

                // The shared field is declared outside this class, so it is cast back to this
                // serializer type.
                return (KP_DataObjectMemorySerializer)_myInstance;
            }
        }

        internal void InitImport(uint bufferOffset, byte[] confBuffer)
        {
            // Stored before the base initialisation so the buffer is in place for any Deserialize
            // call that uses the offset.
            _memoryBufferToLoad = confBuffer;

            base.InitImport(bufferOffset);
        }

        /// <summary>
        /// Builds the fixed-size record for one object: its type code, its current AddressValue
        /// and, for allocated objects, the zone.
        /// </summary>
        internal override Nullable<KP_DataObjectMemoryStruct> CreateAndFillStruct(KP_DataObject _object)
        {
            KP_DataObjectMemoryStruct myStruct = new KP_DataObjectMemoryStruct();

            myStruct.objectType = (byte)_object.Type;
            myStruct.dataObjectAddress = _object.AddressValue;

            // Exact type comparison, so a subclass of AllocatedDataObject would not match and
            // would get zone 0.
            if (typeof(AllocatedDataObject) == _object.GetType())
            {
                myStruct.allocatedZone = (byte)((AllocatedDataObject)_object).AllocatedZoneType;
            }
            else
            {
                myStruct.allocatedZone = 0;
            }
            return myStruct;
        }

        /// <summary>
        /// Struct-only filling is not supported; import goes through the FillObject overload that
        /// also takes the raw data.
        /// </summary>
        internal override void FillObject(KP_DataObject kpObject, KP_DataObjectMemoryStruct kpStruct)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes the content an object refers to and sets AddressValue to either that content's
        /// position or the packed value.
        /// </summary>
        internal override void ExportSubObject(KP_DataObject kpObject)
        {
            // A nonzero AddressValue means the content was already written or the value already
            // packed, so exporting again is skipped.
            if (kpObject.AddressValue != 0)
            {
                return;
            }

            // Types stored in their own tables are exported by their serializer, and AddressValue
            // takes the Position that the export left on the object.
            if (typeof(Text) == kpObject.GetType())
            {
                KP_TextSerializer kpTextSerializer = KP_TextSerializer.Instance;
                kpTextSerializer.Export((Text)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof(Label) == kpObject.GetType())
            {
                KP_LabelSerializer kpLabelSerializer = KP_LabelSerializer.Instance;
                kpLabelSerializer.Export((Label)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof(Image) == kpObject.GetType())
            {
                KP_ImageSerializer kpImageSerializer = KP_ImageSerializer.Instance;
                kpImageSerializer.Export((Image)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof(IoValue) == kpObject.GetType())
            {
                KP_IOSerializer kpIOSerializer = KP_IOSerializer.Instance;
                byte[] kpDataOSP = kpIOSerializer.Serialize((IoValue)kpObject);
                // Small value types are serialized to bytes and reinterpreted as a 32-bit number,
                // so the address field carries the value itself instead of pointing to data.
                kpObject.AddressValue = serializerPointer.RawDeserialize(kpDataOSP);
            }
            else if (typeof(MemoryValue) == kpObject.GetType())
            {
                KP_MemorySerializer kpMemorySerializer = KP_MemorySerializer.Instance;
                byte[] kpDataOSP = kpMemorySerializer.Serialize((MemoryValue)kpObject);
                kpObject.AddressValue = serializerPointer.RawDeserialize(kpDataOSP);
            }
            else if (typeof(PageParameter) == kpObject.GetType())
            {
                KP_PageParameterSerializer kpPageParameterSerializer = KP_PageParameterSerializer.Instance;
                byte[] kpDataOSP = kpPageParameterSerializer.Serialize((PageParameter)kpObject);
                kpObject.AddressValue = serializerPointer.RawDeserialize(kpDataOSP);
            }
            else if (typeof(BitValue) == kpObject.GetType())
            {
                KP_BitValueSerializer kpBitValueSerializer = KP_BitValueSerializer.Instance;
                byte[] kpDataOSP = kpBitValueSerializer.Serialize((BitValue)kpObject);
                kpObject.AddressValue = serializerPointer.RawDeserialize(kpDataOSP);
            }
            else if (typeof(WordValue) == kpObject.GetType())
            {
                KP_WordValueSerializer kpWordValueSerializer = KP_WordValueSerializer.Instance;
                byte[] kpDataOSP = kpWordValueSerializer.Serialize((WordValue)kpObject);
                kpObject.AddressValue = serializerPointer.RawDeserialize(kpDataOSP);
            }
            else if (typeof(KP_Function) == kpObject.GetType())
            {
                KP_FunctionSerializer kpFunctionSerializer = KP_FunctionSerializer.Instance;
                kpFunctionSerializer.Export((KP_Function)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof(TemporaryVariable) == kpObject.GetType())
            {
                KP_TemporaryVariableSerializer kpTemporaryVariableSerializer = KP_TemporaryVariableSerializer.Instance;
                kpTemporaryVariableSerializer.Export((TemporaryVariable)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof(DateSystem) == kpObject.GetType())
            {
                KP_DateSystemSerializer kpDateSystemSerializer = KP_DateSystemSerializer.Instance;
                kpDateSystemSerializer.Export((DateSystem)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if (typeof(TemporaryStrVariable) == kpObject.GetType())
            {
                KP_TemporaryStrVariableSerializer kpTemporaryStrVariableSerializer = KP_TemporaryStrVariableSerializer.Instance;
                kpTemporaryStrVariableSerializer.Export((TemporaryStrVariable)kpObject);
                kpObject.AddressValue = kpObject.Position;
            }
            else if ((typeof(AllocatedDataObject) == kpObject.GetType()))
            {
                if (((AllocatedDataObject)kpObject).AllocatedZoneType == Enum.MemorySpace.Configuration)
                {
                    KP_AllocatedConfSerializer.Instance.Export((AllocatedConf)((AllocatedDataObject)kpObject).AllocatedSpace);
                }
                else
                {
                    KP_AllocatedMemorySerializer.Instance.Export((AllocatedMemory)((AllocatedDataObject)kpObject).AllocatedSpace);
                }
                kpObject.DataObjectPosition = ((AllocatedDataObject)kpObject).AllocatedSpace.Position;
                kpObject.AddressValue = ((AllocatedDataObject)kpObject).AllocatedSpace.Position;
            }
            // Cleared for every object, including those of unmatched types, so the Position left
            // over from the content export is not kept on the data object.
            kpObject.Position = 0;
        }

        /// <summary>
        /// Keeps only items that are KP_DataObject; nulls and other implementations are dropped
        /// silently before the typed list export.
        /// </summary>
        internal void Export(ObservableCollection<IDataObject> _objects)
        {
            ObservableCollection<KP_DataObject> _lstObj = new ObservableCollection<KP_DataObject>();

            foreach (IDataObject _o in _objects)
            {
                KP_DataObject kpDataObject = _o as KP_DataObject;

                if (kpDataObject != null)
                {
                    _lstObj.Add(kpDataObject);
                }
            }

            Export(_lstObj);
        }

        /// <summary>
        /// After the base export, a nonzero position gets bit 24 set, e.g. 0x00001234 becomes
        /// 0x01001234; a zero position stays zero.
        /// </summary>
        internal override void Export(KP_DataObject kpObject)
        {
            base.Export(kpObject);

            if (kpObject.Position != 0)
            {
                kpObject.Position = kpObject.Position | 0x01000000; // position store format X-24 mem position
            }
        }

        /// <summary>
        /// Same tagging as the single-object Export, applied to each item whose position is nonzero
        /// after the whole list is exported.
        /// </summary>
        internal override void Export(ObservableCollection<KP_DataObject> lstItems)
        {
            base.Export(lstItems);

            // by lambda
            foreach (KP_DataObject i in lstItems.Where<KP_DataObject>(kpObj => kpObj.Position != 0))
            {
                i.Position = i.Position | 0x01000000; // position store format X-24 mem position
            }
        }

        /// <summary>
        /// Rebuilds a full object from a stored record. Table-stored types are read from data at
        /// dataObjectAddress, while value types are unpacked from the address field itself.
        /// </summary>
        internal KP_DataObject FillObject(byte[] data, KP_DataObjectMemoryStruct kpStruct)
        {
            switch ((DataObjectType)kpStruct.objectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:
                    KP_TextSerializer kpTextSerializer = KP_TextSerializer.Instance;
                    // TEXT and TEXT_UNICODE share the same text serializer.
                    Text kpText = kpTextSerializer.Deserialize(data, kpStruct.dataObjectAddress);
                    return kpText;
                case DataObjectType.LABEL:
                    KP_LabelSerializer kpLabelSerializer = KP_LabelSerializer.Instance;
                    Label kpLabel = kpLabelSerializer.Deserialize(data, kpStruct.dataObjectAddress);
                    return kpLabel;
                case DataObjectType.IMAGE:
                    KP_ImageSerializer kpImageSerializer = KP_ImageSerializer.Instance;
                    Image kpImage = kpImageSerializer.Deserialize(data, kpStruct.dataObjectAddress);
                    return kpImage;
                case DataObjectType.IO_VALUE:
                    KP_IOSerializer kpIOSerializer = KP_IOSerializer.Instance;
                    // For pointer-style values the address field holds the value itself, so it is
                    // unpacked into its bytes rather than used as an offset into the
                    // data.
                    byte[] kpDataOSP = serializerPointer.RawSerialize(kpStruct.dataObjectAddress);
                    IoValue kpIOValue = kpIOSerializer.Deserialize(kpDataOSP, null);
                    return kpIOValue;
                case DataObjectType.MEMORY_VALUE:
                    KP_MemorySerializer kpMemorySerializer = KP_MemorySerializer.Instance;
                    // Same unpacking as for IO values: the address bits are the serialized value,
                    // and no position is passed.
                    byte[] kpDataOSPM = serializerPointer.RawSerialize(kpStruct.dataObjectAddress);
                    MemoryValue kpMemoryValue = kpMemorySerializer.Deserialize(kpDataOSPM, null);
                    return kpMemoryValue;
                case DataObjectType.DATE_VALUE:
                    KP_DateSystemSerializer kpDateValueSerializer = KP_DateSystemSerializer.Instance;
                    DateSystem kpDateValue = kpDateValueSerializer.Deserialize(data, kpStruct.dataObjectAddress);
                    return kpDateValue;
                case DataObjectType.PAGE_PARAMETER:
                    KP_PageParameterSerializer KpPageParSer = KP_PageParameterSerializer.Instance;
                    byte[] kpDataOSPPP = serializerPointer.RawSerialize(kpStruct.dataObjectAddress);
                    PageParameter kpPageParameter = KpPageParSer.Deserialize(kpDataOSPPP, null);
                    return kpPageParameter;
                case DataObjectType.BIT_FIXED_VALUE:
                    KP_BitValueSerializer KpBitValSer = KP_BitValueSerializer.Instance;
                    byte[] kpDataOSPBV = serializerPointer.RawSerialize(kpStruct.dataObjectAddress);
                    BitValue kpBitValue = KpBitValSer.Deserialize(kpDataOSPBV, null);
                    return kpBitValue;
                case DataObjectType.DWORD_FIXED_VALUE:
                    KP_WordValueSerializer KpWordValSer = KP_WordValueSerializer.Instance;
                    byte[] kpDataOSPWV = serializerPointer.RawSerialize(kpStruct.dataObjectAddress);
                    WordValue kpWordValue = KpWordValSer.Deserialize(kpDataOSPWV, null);
                    return kpWordValue;
                case DataObjectType.CALL_FUNCTION:
                    KP_FunctionSerializer kpFunctionValueSerializer = KP_FunctionSerializer.Instance;
                    KP_Function kpFunctionValue = kpFunctionValueSerializer.Deserialize(data, kpStruct.dataObjectAddress);
                    return kpFunctionValue;
                case DataObjectType.TEMPORARY_VARIABLE:
                    KP_TemporaryVariableSerializer kpTemporaryVariableSerializer = KP_TemporaryVariableSerializer.Instance;
                    TemporaryVariable kpTemporaryVariable = kpTemporaryVariableSerializer.Deserialize(data, kpStruct.dataObjectAddress);
                    return kpTemporaryVariable;
                case DataObjectType.TEMPORARY_STR_VARIABLE:
                    KP_TemporaryStrVariableSerializer kpTemporaryStrVariableSerializer = KP_TemporaryStrVariableSerializer.Instance;
                    TemporaryStrVariable kpTempStrVariable = kpTemporaryStrVariableSerializer.Deserialize(data, kpStruct.dataObjectAddress);
                    return kpTempStrVariable;
                // NOT_DEFINED maps to a NullValue object, not to null.
                case DataObjectType.NOT_DEFINED:
                    return new NullValue();
            }

            // Any type code not listed above yields null, so callers must handle a missing object.
            return null;
        }

        /// <summary>
        /// Reads a record and returns an object of the matching type. Most types come back as empty
        /// instances, and only Image is filled from data at the record's address.
        /// </summary>
        internal override KP_DataObject Deserialize(byte[] data, Nullable<uint> position)
        {
            KP_DataObjectMemoryStruct objStr;

            if (!position.HasValue)
            {
                // Without a position, the record is taken from the start of the given data.
                objStr = serializer.RawDeserialize(data, 0);
            }
            else
            {
                // With a position, the record is read from the configuration buffer at position
                // minus BufferOffset, e.g. position 0x140 with offset 0x100 reads at index 0x40.
                objStr = serializer.RawDeserialize(_memoryBufferToLoad, (int)(position.Value - BufferOffset));
            }

            switch ((DataObjectType)objStr.objectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:
                    return new Text();
                case DataObjectType.LABEL:
                    return new Label();
                case DataObjectType.IMAGE:
                    KP_ImageSerializer kpImageSerializer = KP_ImageSerializer.Instance;
                    Image kpImage = kpImageSerializer.Deserialize(data, objStr.dataObjectAddress);
                    return kpImage;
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

            // Unknown type codes return null.
            return null;
        }

        /// <summary>
        /// Gets the updated data object address.
        /// </summary>
        /// <param name="kpStruct">The kp structure.</param>
        /// <returns>Data object address</returns>
        public static UInt32 GetUpdatedDataObjectAddress(KP_DataObjectMemoryStruct kpStruct)
        {
            // The allocated zone is checked before the object type, so an allocated record is
            // translated by the configuration or memory serializer whatever its type code.
            switch (kpStruct.allocatedZone)
            {
                case (int)Enum.MemorySpace.Configuration:
                    return KP_AllocatedConfSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);
                case (int)Enum.MemorySpace.Memory:
                    return KP_AllocatedMemorySerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);
            }

            switch ((DataObjectType)kpStruct.objectType)
            {
                case DataObjectType.TEXT:
                case DataObjectType.TEXT_UNICODE:

                    // Table-stored types translate the stored index into a final address through
                    // their own serializer's getAddress.
                    return KP_TextSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.LABEL:

                    return KP_LabelSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.IMAGE:

                   return KP_ImageSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.DATE_VALUE:

                    return KP_DateSystemSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.CALL_FUNCTION:

                    return KP_FunctionSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.TEMPORARY_VARIABLE:

                    return KP_TemporaryVariableSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.TEMPORARY_STR_VARIABLE:

                    return KP_TemporaryStrVariableSerializer.Instance.getAddress((int)kpStruct.dataObjectAddress);

                case DataObjectType.NOT_DEFINED:

                    // Records with no defined object get address 0.
                    return 0;
            }

            // Value types (IO, memory, page parameter, bit and dword values) fall through
            // unchanged, because their address field holds the packed value rather than a
            // reference.
            return kpStruct.dataObjectAddress;
        }

        /// <summary>
        /// Masks off the top byte before the base lookup, removing the bit-24 tag set during
        /// export, e.g. 0x01001234 becomes 0x1234.
        /// </summary>
        internal override UInt32 getAddress(int position)
        {
            return base.getAddress(position & 0x00FFFFFF);
        }

        /// <summary>
        /// Updates the pointer addresses.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            // Decodes each stored record, replaces its address through GetUpdatedDataObjectAddress
            // and re-encodes it.
            foreach (Structure<KP_DataObjectMemoryStruct>.Pair<UInt64, byte[]> structurePair in structures)
            {
                KP_DataObjectMemoryStruct kpStruct = serializer.RawDeserialize(structurePair.Item2);

                kpStruct.dataObjectAddress = GetUpdatedDataObjectAddress(kpStruct);

                // The copy overwrites the stored byte array in place, so the structures collection
                // holds the updated records without being replaced.
                Buffer.BlockCopy(serializer.RawSerialize(kpStruct), 0, structurePair.Item2, 0, structurePair.Item2.Length);
            }
        }
    }
}
