namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// Memory object kinds; codes 5 and 6 are skipped, so AO_STD_MD is 7.
    /// </summary>
    public enum MemoryType
    {
        AO_STD_S = 0x00,
        AO_STD_SW = 0x01,
        AO_STD_M = 0x02,
        AO_STD_MW = 0x03,
        AO_STD_KW = 0x04,
        AO_STD_MD = 0x07
    }
}
