/*
 * Writes AllocatedConf blocks into the shared export buffer as zero-padded byte arrays, one entry
 * per block, through a lazily created single instance. Export pads each block to a multiple of
 * four bytes and records the entry under the running byte offset. It then stamps the object with
 * its entry number. InitImport keeps the configuration buffer and then hands the buffer offset to
 * the base import setup.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_AllocatedConfSerializer : StructureUInt32<KP_AllocatedConfStruct, AllocatedConf>
    {
        private KP_AllocatedConfSerializer() {}
        /// <summary>
        /// Hides the base Instance so callers get this type. The instance is created on first
        /// access and kept in the inherited _myInstance.
        /// </summary>
        public new static KP_AllocatedConfSerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_AllocatedConfSerializer();
                return _myInstance as KP_AllocatedConfSerializer;
            }

        }
        #region Public Methods

        internal override KP_AllocatedConfStruct? CreateAndFillStruct(AllocatedConf kpObject)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Protected Methods

        internal override void FillObject(AllocatedConf kpObject, KP_AllocatedConfStruct kpStruct)
        {
            throw new NotImplementedException();
        }

        internal override AllocatedConf Deserialize(byte[] data, uint? position)
        {
            throw new NotImplementedException();
        }

        private byte[] ConfBufferToLoad;
        internal override void Export(AllocatedConf kpObject)
        {
            if(kpObject == null) return;
            // Rounds Length up to the next multiple of 4. Length 10 gives 10 + (4 - 2) % 4 = 12,
            // while Length 8 gives 8 + (4 - 0) % 4 = 8; the outer modulo keeps aligned sizes
            // unchanged.
            uint len = kpObject.Length + (4 - (kpObject.Length % 4)) % 4;
            byte[] data = new byte[len];
            if(data == null)
            {
                kpObject.Position = 0;
                return;
            }
            if(kpObject.Data != null)
            {
                // Copies no more than Length bytes and no more than Data holds. The rest of the
                // padded array stays zero, and a null Data exports a block of zeros.
                System.Buffer.BlockCopy(kpObject.Data, 0, data, 0, (int)Math.Min(kpObject.Data.LongLength, kpObject.Length));
            }
            // The entry is keyed by currentTotalSize before that total is advanced, so the key is
            // where this block starts. Position then becomes the 1-based entry number, not that
            // byte offset.
            structures.Add(new Pair<UInt64, byte[]>(currentTotalSize, data));
            kpObject.Position = (uint)structures.Count;
            currentTotalSize += (uint)data.Length;
        }

        internal override void Export(System.Collections.ObjectModel.ObservableCollection<AllocatedConf> lstItems)
        {
            throw new NotImplementedException();
        }

        internal override void ExportSubObject(AllocatedConf kpObject)
        {
            
        }


        /// <summary>
        /// The configuration buffer is stored before the base import setup receives bufferOffset.
        /// </summary>
        internal void InitImport(UInt32 bufferOffset, byte[] confBuffer)
        {
            ConfBufferToLoad = confBuffer;
            base.InitImport(bufferOffset);
        }
        #endregion


    }
}
