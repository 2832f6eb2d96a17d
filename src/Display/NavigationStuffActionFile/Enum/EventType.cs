/*
 * Event codes with a gap after Info_Button: 9 to 12 have no member, so F1_Button starts at 13 and
 * the rest run to 20.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum EventType
    {
        NA = 0,
        Esc_Button = 1,
        Ok_Button = 2,
        R1_Button = 3,
        R2_Button = 4,
        R3_Button = 5,
        R4_Button = 6,
        Home_Button = 7,
        Info_Button = 8,
        F1_Button = 13,
        F2_Button = 14,
        Mod_Button = 15,
        Wheel_Up = 16,
        Wheel_Down = 17,
        Page_Load = 18,
        Page_Refresh = 19,
        Object_Selected = 20,
    }
}
