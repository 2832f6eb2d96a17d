/*
 * Converts zones to and from a byte record. A zone carries an id, a scroll type, a visible-element
 * count and a list of objects; the record keeps only the object count and the first object's
 * address. Export builds records with CreateAndFillStruct, exports the objects through
 * KP_ObjectSerializer, and later maps each objectsAddress through UpdatePointerAddresses.
 * Application serializers also call SetSpecialZoneNbObjectsToZero to clear the object count of
 * selected records. Import needs InitImport(bufferOffset, memoryBuffer) first, because positioned
 * Deserialize calls read records from that buffer.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.Tools;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_ZoneMemorySerializer : StructureUInt32<KP_ZoneMemoryStruct, KP_Zone>
    {
        /// <summary>
        /// Set only by InitImport(bufferOffset, memoryBuffer); Deserialize reads the zone record
        /// from it whenever a position is given.
        /// </summary>
        private byte[] _memoryBufferToLoad;

        // get singleton instance
        public static KP_ZoneMemorySerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_ZoneMemorySerializer();
                }
                return _myInstance as KP_ZoneMemorySerializer;
            }
        }

        private KP_ZoneMemorySerializer() { }

        #region to load

        /// <summary>
        /// Id, object count and visible-element count are each stored as a byte, so any of them
        /// above 255 throws StructureSerializerException; a null zone returns null.
        /// </summary>
        internal override KP_ZoneMemoryStruct? CreateAndFillStruct(KP_Zone kpObject)
        {
            if (kpObject == null)
                return null;

            KP_ZoneMemoryStruct objectCopy = new KP_ZoneMemoryStruct();

            // id
            if (kpObject.Id > Byte.MaxValue)
                throw new StructureSerializerException();
            objectCopy.id = (byte)kpObject.Id;

            // objects
            if (kpObject.Objects != null)
            {
                if (kpObject.Objects.Count > Byte.MaxValue)
                    throw new StructureSerializerException();

                objectCopy.nbObjects = (byte)kpObject.Objects.Count;
                // Stores only the first object's Position; UpdatePointerAddresses later maps it
                // through KP_ObjectSerializer.getAddress.
                objectCopy.objectsAddress = (UInt32)(kpObject.Objects.Count > 0 ? kpObject.Objects[0].Position : 0);
            }
            else
            {
                objectCopy.nbObjects = 0;
                objectCopy.objectsAddress = 0;
            }

            // nb visible objects
            if (kpObject.NbVisibleElements > Byte.MaxValue)
                throw new StructureSerializerException();
            objectCopy.nbVisibleObjects = (byte)kpObject.NbVisibleElements;

            // type
            objectCopy.type = (byte)kpObject.Type;

            return objectCopy;
        }

        /// <summary>
        /// Objects are not touched here; Deserialize reads them separately from the record's
        /// address.
        /// </summary>
        internal override void FillObject(KP_Zone kpObject, KP_ZoneMemoryStruct kpStruct)
        {
            if (kpObject == null)
                return;

            kpObject.Type = (ScrollType)kpStruct.type;
            kpObject.Id = kpStruct.id;
            kpObject.NbVisibleElements = kpStruct.nbVisibleObjects;

        }

        internal override void ExportSubObject(KP_Zone kpObject)
        {
            if (kpObject == null)
                return;

            // objects
            KP_ObjectSerializer.Instance.Export(kpObject.Objects);
        } 

        #endregion

         #region to save

        /// <summary>
        /// Without a position, the record is read from offset 0 of data; with one, it is read from
        /// _memoryBufferToLoad at position minus BufferOffset. Objects are read from data in both
        /// cases.
        /// </summary>
        internal override KP_Zone Deserialize(byte[] data, uint? position)
        {
            KP_Zone zone = new KP_Zone();

            KP_ZoneMemoryStruct objectCopy;
            if (!position.HasValue)
                objectCopy = serializer.RawDeserialize(data, 0);
            else
                objectCopy = serializer.RawDeserialize(_memoryBufferToLoad, (int)(position.Value - BufferOffset));

            FillObject(zone, objectCopy);

            // objects
            if (objectCopy.objectsAddress != 0)
            {
                KP_ObjectSerializer objectSerializer = KP_ObjectSerializer.Instance;
                UInt64 address = objectCopy.objectsAddress;
                for (int i = 0; i < objectCopy.nbObjects; i++)
                {
                    // Object i is read at objectsAddress + i * InternalStructureSize, e.g. 8192 +
                    // 3 * 16 = 8240; null results are skipped.
                    KP_Object o = objectSerializer.Deserialize(data, (uint)(address + (UInt64)(i * objectSerializer.InternalStructureSize)));
                    if (o != null)
                        zone.Objects.Add(o);
                }
            }

            return zone;
        }

        /// <summary>
        /// A value of 0 means no zone and does nothing. Otherwise the low 24 bits give a 1-based
        /// record index (3 selects structures[2]), and that record's stored bytes are overwritten
        /// with nbObjects set to 0.
        /// </summary>
        internal void SetSpecialZoneNbObjectsToZero(int specialZonePosition)
        {
            if (specialZonePosition == 0)
                return;

            int index = specialZonePosition & 0x00FFFFFF;
            KP_ZoneMemoryStruct copy = serializer.RawDeserialize(structures[index - 1].Item2);
            copy.nbObjects = 0;
            Buffer.BlockCopy(serializer.RawSerialize(copy), 0, structures[index - 1].Item2, 0, (int)structures[index - 1].Item2.Length);
        }

        /// <summary>
        /// Rewrites each stored record in place, replacing the stored Position with the address
        /// returned by KP_ObjectSerializer.getAddress.
        /// </summary>
        internal void UpdatePointerAddresses()
        {
            // Managing memory address correspondences
            foreach (Pair<UInt64, Byte[]> entry in structures)
            {
                // Copy structure
                KP_ZoneMemoryStruct objectCopy = serializer.RawDeserialize(entry.Item2);

                // Get address of menu, table or graph, texts
                objectCopy.objectsAddress = KP_ObjectSerializer.Instance.getAddress((int)objectCopy.objectsAddress);
                // put fields modification in the buffer
                Buffer.BlockCopy(serializer.RawSerialize(objectCopy), 0, entry.Item2, 0, (int)entry.Item2.Length);
            }
        } 
        
        /// <summary>
        /// Must be called before any Deserialize call with a position; the offset is passed on to
        /// InitImport(bufferOffset).
        /// </summary>
        internal void InitImport(UInt32 bufferOffset, byte[] memoryBuffer)
        {
            _memoryBufferToLoad = memoryBuffer;
            this.InitImport(bufferOffset);
        }

        #endregion
    }
}
