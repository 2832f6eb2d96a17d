using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// This version of Structure takes a UInt32 as pointer.
    /// 
    /// Be carefull when using this class because 
    /// 
    /// Pointer are differents between files. 
    /// The startPointer is computed by taking the total size 
    /// of the UmasUserFontsFileStruct, UmasAppFileStruct and all header structs 
    /// </summary>
    public abstract class StructureUInt32<ST, KP> : Structure<ST> 
        where ST: struct
        where KP: KP_Base, new()
    {
        /// <summary>
        /// Every instance shares the static buffer in Structure&lt;ST&gt; for its ST.
        /// </summary>
        protected internal static StructureUInt32<ST,KP> _myInstance = null;

        /// <summary>
        /// serializer for UInt32 only
        /// </summary>
        internal StructureSerializer<UInt32> serializerPointer;

        /// <summary>
        /// KP -> ST
        /// Create and fill st with all the elements of the KP object
        /// For instance, fill the StructForm.Name with the KP_Form.Name
        /// </summary>
        /// <param name="_object"></param>
        /// <returns></returns>
        internal abstract Nullable<ST> CreateAndFillStruct(KP _object);

        /// <summary>
        /// ST -> KP
        /// Fill a KP with data from a ST (filling the _id, _next... from a structure)
        /// Here we switch from UInt16 to UInt32 as pointer... So fill again _nextForm(UInt32)...
        /// </summary>
        /// <param name="kpObject">Kepad object to fill</param>
        /// <param name="kpStruct">structure to serialize</param>
        internal abstract void FillObject(KP kpObject, ST kpStruct);


        /// <summary>
        /// Export methods, we need to Export this class and
        /// maybe some subclass of it (DataObject, ...).
        /// Remember that this object is totally in UInt32 as pointer
        /// </summary>
        /// <param name="kpObject"></param>
        internal abstract void ExportSubObject(KP kpObject);

        #region Methods
        /// <summary>
        /// Get network order export data
        /// </summary>
        /// <returns>network order export data</returns>
        protected internal override byte[] getExportData()
        {
            throw new StructureSerializerException();
        }

        /// <summary>
        /// Load umas structure from umas object
        /// </summary>
        /// <param name="umasObject">umas object</param>
        protected internal override void setData(ST umasObject)
        {
            throw new StructureSerializerException(); /*SETDATA_EXP*/
        }

        internal virtual void InitExport()
        {
            structures = new List<Pair<UInt64, byte[]>>();
            startAddress = 0;
            currentTotalSize = 0;
        }

        /// <summary>
        /// The initialisation will not be a init export, because we don't
        /// want to erase all the data of the export.
        /// We can do a init export at every update... 
        /// OR we can do it at the beginning by destroying all elements and 
        /// instanciate again all singletons
        /// </summary>
        /// <param name="bufferOffset">value for this start pointer</param>
        internal virtual void InitImport(UInt32 bufferOffset)
        {
            this.BufferOffset = bufferOffset;
        }

        /// <summary>
        /// Internal Object of Serializer
        /// </summary>
        internal uint BufferOffset
        {
            get;
            set;
        }

        #region Import and Export methods

        /// <summary>
        /// Get the prefilled structure.
        /// </summary>
        /// <returns>The prefilled structure.</returns>
        internal virtual KP Deserialize(byte[] data, uint? position)
        {
            KP kpObject = new KP();
            // The incoming value is an absolute pointer. Subtracting BufferOffset makes it an
            // index into data. A null position reads from index 0.
            ST stObject = serializer.RawDeserialize(data, position.HasValue ? (int)(position.Value - this.BufferOffset) : 0);
            FillObject(kpObject, stObject);

            return kpObject;
        }

        /// <summary>
        /// Serialize an object as a Byte Array object.
        /// </summary>
        /// <param name="kpObject">The object to serialize</param>
        /// <returns>The byte array</returns>
        internal virtual byte[] Serialize(KP kpObject)
        {
            Nullable<ST> stObject = CreateAndFillStruct(kpObject);

            if (stObject != null && stObject.HasValue)
            {
                return serializer.RawSerialize(stObject.Value);
            }

            return null;
        }
        #endregion

        /// <summary>
        /// start pointer of this 
        /// </summary>
        protected internal UInt32 StartPointer { get; internal set; }

        /// <summary>
        /// Get the index in the totalBuffer for this specifique pointer
        /// </summary>
        /// <param name="pointer"></param>
        /// <returns></returns>
        internal int GetPosition(UInt32 pointer)
        {
            // Unsigned arithmetic: a pointer below StartPointer wraps to a large value and is
            // rejected by the check.
            var delta = pointer - this.StartPointer;
            if (delta > Int32.MaxValue)
                throw new StructureSerializerException(); // FUNC_EXP no free space to setPointerFromUInt32
            return (int)delta;
        }

        /// <summary>
        /// Create an export structures of ST
        /// </summary>
        protected StructureUInt32()
        {
            serializerPointer = new StructureSerializer<UInt32>();
        }
        #endregion

        /// <summary>
        /// Total size (in bytes) of data already built in output exportBuffer
        /// </summary>
        internal UInt32 TotalOutputSize
        {
            get { return (UInt32)currentTotalSize; }
        }

        /// <summary>
        /// Translate position into address
        /// </summary>
        /// <param name="position">position of the linked element</param>
        /// <returns>UInt32 address, 0 if position equals 0</returns>
        internal virtual UInt32 getAddress(int position)
        {
            if (position == 0)
                return 0;
            // Only the low 24 bits are used as the index, so higher bits carried in position are
            // ignored.
            UInt64 address = structures[(position & 0xFFFFFF) - 1].Item1;
            if (0xFFFFFFFF < address) // check address is on 32bits
                throw new ExportException(); // FUNC_EXP
            return (UInt32)address;
        }

        /// <summary>
        /// USED FOR ALLOCATED DATAOBJECTS OBJECTS OF ANIMATIONS
        /// </summary>
        /// <param name="kpObject"></param>
        /// <returns></returns>
        internal virtual ST GetStructAndExportSubObject(KP kpObject)
        {
            if (kpObject == null)
                return default(ST);

            ExportSubObject(kpObject);
            Nullable<ST> stObject = CreateAndFillStruct(kpObject);

            if (stObject == null || !stObject.HasValue)
                return default(ST);

            return stObject.Value;
        }
        #region Virtual Export Methods

        /// <summary>
        /// Serialize object to export buffer if object has zero defined position in output buffer,
        /// this position is set in object as the return position from this method.
        /// if a matching export exist, matching position is returned.
        /// 
        /// object is also exported if it is embedded in another object (like a label for instance)
        /// </summary>
        /// <param name="kpObject">object containing export data</param>
        internal virtual void Export(KP kpObject)
        {
            if (kpObject == null)
                return;

            // A non-zero position means that the object was already placed in this run. Positions
            // must be reset between runs, or stale indexes would be reused.
            if (kpObject.Position != 0) // do not export already exported object
                return;

            // Sub-objects are exported first, so that their positions are known when Serialize
            // writes references to them.
            ExportSubObject(kpObject); // Export all embedded objects (like label, or something with the same issue (_allocatedDataObject))

            byte[] kpData = Serialize(kpObject);

            if (kpData == null) // no data to add
            {
                kpObject.Position = 0; // set to zero to avoid export soon...
                return;
            }

            // loop on existing structures
            bool found = false;
            for (int i = 0; structures.Count > i; i++)
                if (kpData.SequenceEqual(structures[i].Item2))
                {
                    kpObject.Position = (UInt32)(i + 1);
                    found = true;
                    break;
                }

            if (!found)
            {
                structures.Add(new Pair<UInt64, byte[]>(currentTotalSize, kpData));
                kpObject.Position = (UInt32)structures.Count;
                currentTotalSize = currentTotalSize + (UInt64)kpData.Length;
            }
        }

        /// <summary>
        /// Adds the CSV item list to the export buffer. 
        /// </summary>
        /// <param name="lstItems">The process values items list.</param>
        internal virtual void Export(ObservableCollection<KP> lstItems)
        {
            if (lstItems == null)
                return;

            List<byte[]> kpDatas = new List<byte[]>();
            List<KP> kpItems = new List<KP>();
            foreach (KP item in lstItems)
            {
                this.ExportSubObject(item);
                byte[] kpData = Serialize(item);

                // Items with null or empty data are left out of the run, and the loop below only
                // numbers the items that were kept, so positions line up with the stored run.
                if (kpData != null && 0 < kpData.Length)
                {
                    kpDatas.Add(kpData);
                    kpItems.Add(item);
                }
            }

            if (kpDatas.Count != 0)
            {
                int index = Structure<ST>.getIndexOfDatasInStructures(kpDatas);
                if (-1 == index)
                {
                    index = structures.Count;

                    foreach (byte[] data in kpDatas)
                    {
                        structures.Add(new Pair<UInt64, byte[]>(currentTotalSize, data));
                        currentTotalSize = currentTotalSize + (UInt64)data.Length;
                    }
                }

                int position = 0;
                foreach (KP item in kpItems)
                {
                    item.Position = (UInt32)(index + ++position);
                }
            }
        }
        #endregion

        /// <summary>
        /// Clear all objects of the underlying list
        /// </summary>
        public virtual void Clear()
        {

        }
    }
}
