/*
 * Writes and reads zone structures through a lazily created single instance; each holds an id,
 * object count, first-object address, visible count and scroll type. Export sends the whole list
 * to KP_ZoneMemorySerializer when any zone lives in the Memory space, and then marks every zone's
 * Position with bit 24. getAddress uses that bit, and Deserialize uses a position past the end of
 * data, to route to the same serializer. ExportSubObject exports each zone's objects through
 * KP_ObjectSerializer. UpdatePointerAddresses later rewrites the first-object address in each
 * exported structure with the address KP_ObjectSerializer resolves for it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_ZoneSerializer : StructureUInt32<KP_ZoneStruct, KP_Zone>
    {
        private KP_ZoneSerializer() {}
        public new static KP_ZoneSerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_ZoneSerializer();
                return _myInstance as KP_ZoneSerializer;
            }

        }
        #region Public Methods

        internal override KP_ZoneStruct? CreateAndFillStruct(KP_Zone kpObject)
        {
            if(kpObject == null) return null;

            KP_ZoneStruct st = new KP_ZoneStruct();
            // Id, object count and visible count each fill one byte, so values above 255 raise
            // StructureSerializerException rather than wrapping.
            if(kpObject.Id > 255)
            {
                throw new StructureSerializerException();
            }
            st.id = (byte)kpObject.Id;
            if(kpObject.Objects != null)
            {
                if(kpObject.Objects.Count > 255)
                {
                    throw new StructureSerializerException();
                }
                st.nbObjects = (byte)kpObject.Objects.Count;
                // Only the first object's Position is stored, and a reader steps from it to find
                // the rest. An empty list stores 0, which Deserialize reads as no objects.
                st.objectsAddress = kpObject.Objects.Count > 0 ? (uint)kpObject.Objects[0].Position : 0;
            }
            else
            {
                st.nbObjects = 0;
                st.objectsAddress = 0;
            }
            if(kpObject.NbVisibleElements > 255)
            {
                throw new StructureSerializerException();
            }
            st.nbVisibleObjects = (byte)kpObject.NbVisibleElements;
            st.type = (byte)kpObject.Type;
            return st;
        }

        internal override void Export(ObservableCollection<KP_Zone> lstItems)
        {
            // One Memory zone is enough to send the entire list, Application zones included, to
            // KP_ZoneMemorySerializer.
            if(lstItems.Count(kpZone => kpZone.Memory == MemorySpace.Memory) != 0)
            {
                KP_ZoneMemorySerializer.Instance.Export(lstItems);
                foreach(KP_Zone zone in lstItems)
                {
                    // On Memory zones the setter ORs bit 24 again, which has no effect.
                    // Application zones get the marker only through this assignment.
                    zone.Position |= 0x1000000U;
                }
            }
            else
            {
                base.Export(lstItems);
            }
        }

        internal override uint getAddress(int position)
        {
            // A Position with bit 24 set, such as 0x1000020, is resolved by
            // KP_ZoneMemorySerializer instead of this serializer.
            if((position & 0x1000000) == 0x1000000) return KP_ZoneMemorySerializer.Instance.getAddress(position);
            return base.getAddress(position);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Objects are not filled here; Deserialize loads them from the address in the structure.
        /// </summary>
        internal override void FillObject(KP_Zone kpObject, KP_ZoneStruct kpStruct)
        {
            if(kpObject == null) return;

            kpObject.Type = (ScrollType)kpStruct.type;
            kpObject.Id = kpStruct.id;
            kpObject.NbVisibleElements = kpStruct.nbVisibleObjects;
        }

        internal override void ExportSubObject(KP_Zone kpObject)
        {
            if(kpObject == null) return;

            KP_ObjectSerializer.Instance.Export(kpObject.Objects);
        }

        internal override KP_Zone Deserialize(byte[] data, uint? position)
        {
            // A position beyond this buffer's data is treated as a memory-space zone and read by
            // KP_ZoneMemorySerializer.
            if((position.Value - BufferOffset) > data.Length) return KP_ZoneMemorySerializer.Instance.Deserialize(data, position);
            KP_Zone kpObject = new KP_Zone();

            // Subtracting BufferOffset turns position into the structure's index in data.
            KP_ZoneStruct st = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - BufferOffset) : 0);
            FillObject(kpObject, st);
            // Objects are read from consecutive structures starting at objectsAddress. With an
            // InternalStructureSize of 12 and objectsAddress 0x200, they sit at 0x200, 0x20C and
            // 0x218. Entries that come back null are left out, so Objects can hold fewer than
            // nbObjects.
            if(st.objectsAddress != 0)
            {
                KP_ObjectSerializer objSerializer = KP_ObjectSerializer.Instance;
                for(int i = 0;i < st.nbObjects;i++)
                {
                    KP_Object obj = objSerializer.Deserialize(data, (uint)((st.objectsAddress + (i * objSerializer.InternalStructureSize))));
                    if(obj != null)
                    {
                        kpObject.Objects.Add(obj);
                    }
                }
            }

            return kpObject;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// objectsAddress in each exported structure still holds the first object's Position from
        /// CreateAndFillStruct. This pass replaces it with the address
        /// KP_ObjectSerializer.getAddress maps that Position to, so the objects must be exported
        /// first.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            foreach(var structure in structures)
            {
                // Each entry's bytes are decoded, patched and copied back into the same array, so
                // the entry keeps its offset and size.
                KP_ZoneStruct tempStr = serializer.RawDeserialize(structure.Item2);
                tempStr.objectsAddress = KP_ObjectSerializer.Instance.getAddress((int)tempStr.objectsAddress);
                System.Buffer.BlockCopy(serializer.RawSerialize(tempStr), 0, structure.Item2, 0, structure.Item2.Length);
            }
        }
        #endregion



        static System.Func<KP_Zone, bool> eq;
    }
}
