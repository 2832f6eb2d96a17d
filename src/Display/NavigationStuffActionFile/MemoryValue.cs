/*
 * Describes a memory variable reference by memory type, address and, for bit access, a bit index.
 * It formats itself as text such as %MW10 or %MW10:X3. Only six memory types have a text prefix,
 * and the rest format as the bare address. Temporary variable ids do not apply to it.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class MemoryValue : KP_DataObject
    {
        public MemoryType TypeMemory { get; set; }
        /// <summary>
        /// Kept as int, but the serializer refuses values above 0xFFFF.
        /// </summary>
        public int Address { get; set; }
        public bool HexFlag { get; set; }
        public bool IsBit { get; set; }
        /// <summary>
        /// The serializer stores only the low four bits, so only values 0 to 15 survive a round
        /// trip.
        /// </summary>
        public ushort BitIndex { get; set; }

        public override DataObjectType Type
        {
            get {
                return DataObjectType.MEMORY_VALUE;
            }
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            // Noting to do.
        }

        /// <summary>
        /// Only six types have a prefix: AO_STD_KW, AO_STD_M, AO_STD_MW, AO_STD_S, AO_STD_SW and
        /// AO_STD_MD. The input and output types listed below, and any unlisted value, fall through
        /// to default and return an empty string.
        /// </summary>
        private static string MemoryTypeToString(MemoryType type)
        {
            switch(type)
            {
                case MemoryType.AO_STD_KW:
                    return "%KW";
                case MemoryType.AO_STD_M:
                    return "%M";
                case MemoryType.AO_STD_MW:
                    return "%MW";
                case MemoryType.AO_STD_S:
                    return "%S";
                case MemoryType.AO_STD_SW:
                    return "%SW";
                case MemoryType.AO_STD_MD:
                    return "%MD";
                case MemoryType.DI_STD:
                case MemoryType.DO_STD_0:
                case MemoryType.DO_STD_2:
                case MemoryType.DO_FREQ_1:
                case MemoryType.DO_STD_3:
                case MemoryType.DO_FREQ_5:
                case MemoryType.AI:
                case MemoryType.AO_BUILD_IN:
                case MemoryType.AO_FREQ_1:
                case MemoryType.AO_FREQ_5:
                case MemoryType.AO_STD_1:
                case MemoryType.AO_STD_5:
                case MemoryType.AO_STD_X:
                case MemoryType.DI_BUILD_IN:
                case MemoryType.DI_FREQ_1:
                case MemoryType.DI_FREQ_5:
                case MemoryType.DI_STD_1:
                case MemoryType.DI_STD_5:
                case MemoryType.DI_STD_X:
                case MemoryType.DO_BUILD_IN:
                case MemoryType.DO_FREQ_0:
                case MemoryType.DO_FREQ_2:
                case MemoryType.DO_FREQ_3:
                case MemoryType.DO_STD_1:
                case MemoryType.DO_STD_5:
                case MemoryType.DO_STD_X:
                case MemoryType.INPUTS_0:
                case MemoryType.INPUTS_1:
                case MemoryType.INPUTS_2:
                case MemoryType.INPUTS_3:
                case MemoryType.INPUTS_4:
                case MemoryType.INPUTS_5:
                case MemoryType.INPUTS_X:
                case MemoryType.INPUTS_STD:
                case MemoryType.OUTPUTS_0:
                case MemoryType.OUTPUTS_1:
                case MemoryType.OUTPUTS_2:
                case MemoryType.OUTPUTS_3:
                case MemoryType.OUTPUTS_4:
                case MemoryType.OUTPUTS_5:
                case MemoryType.OUTPUTS_X:
                case MemoryType.OUTPUTS_STD:
                default:
                    // Unexpected memory type received for memory variables.
                    return string.Empty;
            }
        }

        public override string ToString()
        {
            // Bit access appends :X and the bit index, so AO_STD_MW, Address 10 and BitIndex 3
            // give "%MW10:X3". A type without a prefix starts at the address, giving "10:X3".
            if(IsBit)
            {
                return string.Format("{0}{1}:X{2}", MemoryTypeToString(TypeMemory), Address, BitIndex);
            }
            else
            {
                // Word access gives, for example, "%MW10".
                return string.Format("{0}{1}", MemoryTypeToString(TypeMemory), Address);
            }
        }
    }
}
