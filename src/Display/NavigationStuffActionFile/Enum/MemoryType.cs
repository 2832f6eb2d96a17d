namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// Memory object kinds; codes 5 and 6 are skipped, so AO_STD_MD is 7. The I/O kinds follow
    /// from 8, one code each; only the standard memory kinds have a text prefix (MemoryValue).
    /// </summary>
    public enum MemoryType
    {
        AO_STD_S = 0x00,
        AO_STD_SW = 0x01,
        AO_STD_M = 0x02,
        AO_STD_MW = 0x03,
        AO_STD_KW = 0x04,
        AO_STD_MD = 0x07,
        DI_STD = 0x08,
        DO_STD_0 = 0x09,
        DO_STD_2 = 0x0A,
        DO_FREQ_1 = 0x0B,
        DO_STD_3 = 0x0C,
        DO_FREQ_5 = 0x0D,
        AI = 0x0E,
        AO_BUILD_IN = 0x0F,
        AO_FREQ_1 = 0x10,
        AO_FREQ_5 = 0x11,
        AO_STD_1 = 0x12,
        AO_STD_5 = 0x13,
        AO_STD_X = 0x14,
        DI_BUILD_IN = 0x15,
        DI_FREQ_1 = 0x16,
        DI_FREQ_5 = 0x17,
        DI_STD_1 = 0x18,
        DI_STD_5 = 0x19,
        DI_STD_X = 0x1A,
        DO_BUILD_IN = 0x1B,
        DO_FREQ_0 = 0x1C,
        DO_FREQ_2 = 0x1D,
        DO_FREQ_3 = 0x1E,
        DO_STD_1 = 0x1F,
        DO_STD_5 = 0x20,
        DO_STD_X = 0x21,
        INPUTS_0 = 0x22,
        INPUTS_1 = 0x23,
        INPUTS_2 = 0x24,
        INPUTS_3 = 0x25,
        INPUTS_4 = 0x26,
        INPUTS_5 = 0x27,
        INPUTS_X = 0x28,
        INPUTS_STD = 0x29,
        OUTPUTS_0 = 0x2A,
        OUTPUTS_1 = 0x2B,
        OUTPUTS_2 = 0x2C,
        OUTPUTS_3 = 0x2D,
        OUTPUTS_4 = 0x2E,
        OUTPUTS_5 = 0x2F,
        OUTPUTS_X = 0x30,
        OUTPUTS_STD = 0x31
    }
}
