/*
 * Interface codes. Value 2 has no member, so casting a raw 2 to this enum yields an unnamed value.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum CommInterface
    {
        KP_SL1 = 0x0,
        KP_SL2 = 0x1,
        KP_ETH = 0x3,
    }
}
