/*
 * Exports AllocatedMemory blocks as zero-filled byte arrays whose size is rounded up to a multiple
 * of four. Each block is appended to the shared structure list at the running total offset, and
 * the object records its place in that list. For import, InitImport keeps the memory buffer and
 * then runs the base offset setup.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_AllocatedMemorySerializer : StructureUInt32<KP_AllocatedMemoryStruct, AllocatedMemory>
    {
        /// <summary>
        /// Created on first access and reused after that, so export and import state builds up on
        /// one shared instance until InitExport or InitImport is called again.
        /// </summary>
        public static KP_AllocatedMemorySerializer Instance
        {
            get
            {
                if (_myInstance == null)
                {
                    _myInstance = new KP_AllocatedMemorySerializer();
                }
                return (KP_AllocatedMemorySerializer)_myInstance;
            }
        }

        private KP_AllocatedMemorySerializer()
        {
        }

        internal override KP_AllocatedMemoryStruct? CreateAndFillStruct(AllocatedMemory kpObject)
        {
            throw new NotImplementedException();
        }

        internal override void FillObject(AllocatedMemory kpObject, KP_AllocatedMemoryStruct kpStruct)
        {
            throw new NotImplementedException();
        }

        internal override void Export(AllocatedMemory kpObject)
        {
            if (kpObject == null)
                return;
            // Pads the length to the next multiple of 4: for Length 5 this is 5 + ((4 - 1) % 4) =
            // 8, for 8 it is 8 + (4 % 4) = 8, and for 0 it stays 0.
            var length = kpObject.Length + (((4 - (kpObject.Length % 4)) % 4));
            var item = new byte[length];

            if (item == null)
            {
                kpObject.Position = 0;
                return;
            }
            // The pair records the byte offset where this block starts, taken before the total
            // grows, so the first block sits at 0.
            structures.Add(new Pair<UInt64, Byte[]>(currentTotalSize, item));
            // The position is the count after adding, which makes it the 1-based index of this
            // block in the list.
            kpObject.Position = (UInt32)structures.Count;
            currentTotalSize += (ulong)item.Length;
        }

        internal override void ExportSubObject(AllocatedMemory kpObject)
        {
        }

        //---------------------------------------------------//
        // Import
        //---------------------------------------------------//
        private Byte[] MemoryBufferToLoad;

        /// <summary>
        /// The buffer is stored before the base InitImport runs with the offset.
        /// </summary>
        internal void InitImport(UInt32 bufferOffset, Byte[] memoryBuffer)
        {
            MemoryBufferToLoad = memoryBuffer;
            this.InitImport(bufferOffset);
        }
    }
}
