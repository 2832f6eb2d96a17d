/*
 * Converts MemoryValue objects to and from a packed structure through a lazily created single
 * instance. The structure holds the memory type, a 16-bit address and a flags byte.
 * CreateAndFillStruct and FillObject are inverses for addresses up to 0xFFFF and bit indexes up to
 * 15.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    internal class KP_MemorySerializer : StructureUInt32<KP_MemoryStruct, MemoryValue>
    {
        private KP_MemorySerializer() {}
        public new static KP_MemorySerializer Instance
        {
            get
            {
                if(_myInstance == null)
                    _myInstance = new KP_MemorySerializer();
                return _myInstance as KP_MemorySerializer;
            }

        }
        #region Public Methods

        internal override KP_MemoryStruct? CreateAndFillStruct(MemoryValue _object)
        {
            KP_MemoryStruct st = new KP_MemoryStruct();
            st.typeMemory = (byte)_object.TypeMemory;
            // Addresses above 0xFFFF cannot fit memoryAddress, so they raise
            // StructureSerializerException instead of being truncated.
            if(_object.Address > 0xFFFF)
            {
                throw new StructureSerializerException();
            }
            st.memoryAddress = (UInt16)_object.Address;
            // Packs bit 0 = HexFlag, bit 1 = IsBit and bits 2 to 5 = BitIndex; shifts bind tighter
            // than &, which binds tighter than |. HexFlag true, IsBit true and BitIndex 5 give 1 |
            // 2 | 20 = 0x17. A BitIndex above 15 keeps only its low four bits, so 17 becomes 1.
            st.flags = (byte)((_object.HexFlag ? 1 : 0) | (_object.IsBit ? 1 : 0) << 1 & 0x02 | _object.BitIndex << 2 & 0x3c);

            return st;
        }

        internal override void FillObject(MemoryValue kpObject, KP_MemoryStruct kpStruct)
        {
            kpObject.TypeMemory = (MemoryType)kpStruct.typeMemory;
            kpObject.Address = kpStruct.memoryAddress;
            kpObject.HexFlag = ((kpStruct.flags & 0x1) == 0x1) ? true : false;
            kpObject.IsBit = (0x2 == (kpStruct.flags & 0x2)) ? true : false;
            // Reverses the packing: 0x17 >> 2 is 5, and & 0xF drops bits 6 and 7, which the writer
            // leaves zero.
            kpObject.BitIndex = (ushort)((kpStruct.flags >> 2) & 0xF);
        }

        internal override void ExportSubObject(MemoryValue _object)
        {
            
        }
        #endregion


    }
}
