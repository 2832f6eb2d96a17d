using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum ActionType
    {
        /// <summary>
        /// Navigation and Function have explicit codes 0 and 1. NoEvent takes 2 implicitly.
        /// </summary>
        Navigation = 0,
        Function = 1,
        /// <summary>
        /// This enum is not defined in M218 ActionFile.h file
        /// It is defined to eliminate any type of action which does not exist in KP_ActionType.
        /// </summary>
        NoEvent,
    }
}
