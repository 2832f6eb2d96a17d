/*
 * Writes a display object's id, its action and attribute counts and addresses, and its selectable
 * and visible conditions into a fixed struct, and reads them back. ExportSubObject hands actions
 * and attributes to their own serializers, while the two conditions are embedded as data-object
 * structs. The addresses written on export are provisional. UpdatePointerAddresses rewrites each
 * stored struct through the action, attribute and data-object serializers. Deserialize rebuilds
 * the children from consecutive structs at the stored addresses.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_ObjectSerializer : StructureUInt32<KP_ObjectStruct, KP_Object>
    {
        public static KP_ObjectSerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_ObjectSerializer();
                }
                return _myInstance as KP_ObjectSerializer;
            }
        }
        
        private KP_ObjectSerializer()
        {
        }
        
        internal override KP_ObjectStruct? CreateAndFillStruct(KP_Object kpObject)
        {
            // A null object gives no struct rather than an exception.
            if (kpObject == null)
            {
                return null;
            }
            KP_ObjectStruct kpStruct = new KP_ObjectStruct();
            // The id, the action count and the attribute count each go into one byte, so values
            // over 255 are rejected.
            if (byte.MaxValue < kpObject.Id)
            {
                throw new StructureSerializerException();
            }
            kpStruct.id = (byte)kpObject.Id;
            if (kpObject.Actions != null)
            {
                if (byte.MaxValue < kpObject.Actions.Count)
                {
                    throw new StructureSerializerException();
                }
                // The limit is checked on all actions, but the stored count covers only those
                // KP_ActionSerializer.IsExported accepts. GetRunAddress gives the address to read
                // them from.
                kpStruct.nbActions = (byte)kpObject.Actions.Count(KP_ActionSerializer.IsExported);
                kpStruct.actionsAddress = KP_ActionSerializer.GetRunAddress(kpObject.Actions);
            }
            else
            {
                kpStruct.nbActions = 0;
                kpStruct.actionsAddress = 0;
            }

            if (kpObject.Attributes != null)
            {
                if (byte.MaxValue < kpObject.Attributes.Count)
                {
                    throw new StructureSerializerException();
                }
                kpStruct.nbAttributes = (byte)kpObject.Attributes.Count;
                // Only the first attribute's Position is stored, and the rest follow it as
                // consecutive structs.
                kpStruct.attributeAddress = (uint)(0 < kpObject.Attributes.Count ? kpObject.Attributes[0].Position : 0);
            }
            else
            {
                kpStruct.nbAttributes = 0;
                kpStruct.attributeAddress = 0;
            }
            
            // Both conditions are cast to KP_DataObject and turned into embedded structs, and
            // their sub-objects are exported on the way.
            kpStruct.isSelectable = KP_DataObjectSerializer.Instance.GetStructAndExportSubObject((KP_DataObject)kpObject.IsSelectable);
            kpStruct.isVisible = KP_DataObjectSerializer.Instance.GetStructAndExportSubObject((KP_DataObject)kpObject.IsVisible);

            return kpStruct;
        }

        internal override void FillObject(KP_Object kpObject, KP_ObjectStruct kpStruct)
        {
            if (kpObject == null)
            {
                return;
            }
            kpObject.Id = kpStruct.id;
        }

        internal override void ExportSubObject(KP_Object kpObject)
        {
            if (kpObject == null)
            {
                return;
            }
            KP_ActionSerializer.Instance.Export(kpObject.Actions);

            KP_AttributeSerializer.Instance.Export(kpObject.Attributes);
        }

        internal override KP_Object Deserialize(byte[] data, uint? position)
        {
            KP_Object kpObject = new KP_Object();
            // The absolute position minus BufferOffset gives the index into data. Without a
            // position the struct is read from index 0.
            KP_ObjectStruct kpStruct = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);

            FillObject(kpObject, kpStruct);
            // An address of 0 means no actions were written, so the loop is skipped even if
            // nbActions is non-zero.
            if (kpStruct.actionsAddress != 0)
            {
                KP_ActionSerializer actionSerializer = KP_ActionSerializer.Instance;
                // The action serializer gets this serializer's BufferOffset, so the absolute
                // addresses computed below resolve against the same buffer.
                actionSerializer.BufferOffset = BufferOffset;
                //fill sub attribute with uliPosition
                for (int i = 0; i < kpStruct.nbActions; i++)
                {
                    // Action i is read at actionsAddress + i * structure size. For example,
                    // address 0x100 with size 8 puts action 3 at 0x118.
                    KP_Action action = actionSerializer.Deserialize(data, (uint)((long)kpStruct.actionsAddress + i * actionSerializer.InternalStructureSize));
                    if (action != null)
                    {
                        kpObject.Actions.Add(action);
                    }
                }
            }
            if (kpStruct.attributeAddress != 0)
            {
                KP_AttributeSerializer attributeSerializer = KP_AttributeSerializer.Instance;
                attributeSerializer.BufferOffset = BufferOffset;
                //fill sub attribute with uliPosition
                for (int i = 0; i < kpStruct.nbAttributes; i++)
                {
                    KP_Attribute attr = attributeSerializer.Deserialize(data, (uint)((long)kpStruct.attributeAddress + i * attributeSerializer.InternalStructureSize));
                    if (attr != null)
                    {
                        kpObject.Attributes.Add(attr);
                    }
                }
            }

            // The conditions are rebuilt from the structs embedded in this one, not from separate
            // addresses.
            kpObject.IsVisible = KP_DataObjectSerializer.Instance.FillObject(data, kpStruct.isVisible);
            kpObject.IsSelectable = KP_DataObjectSerializer.Instance.FillObject(data, kpStruct.isSelectable);

            return kpObject;
        }

        internal void UpdatePointerAddresses()
        {
            foreach (var structs in structures)
            {
                KP_ObjectStruct data = serializer.RawDeserialize(structs.Item2);

                data.actionsAddress = KP_ActionSerializer.Instance.getAddress((int)data.actionsAddress);
                data.attributeAddress = KP_AttributeSerializer.Instance.getAddress((int)data.attributeAddress);
                // Embedded condition structs keep their own address field, which
                // GetUpdatedDataObjectAddress recomputes.
                data.isSelectable.dataObjectAddress = KP_DataObjectSerializer.GetUpdatedDataObjectAddress(data.isSelectable);
                data.isVisible.dataObjectAddress = KP_DataObjectSerializer.GetUpdatedDataObjectAddress(data.isVisible);

                Buffer.BlockCopy(serializer.RawSerialize(data), 0, structs.Item2, 0, structs.Item2.Length);
            }
        }
    }
}
