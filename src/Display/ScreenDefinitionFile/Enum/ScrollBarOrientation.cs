/*
 * Same codes as Orientation, 0 and 1, but marked Obsolete, so each use raises a build warning.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    [Obsolete]
    public enum ScrollBarOrientation
    {
        Horizontal  = 0x00,
        Vertical    = 0x01
    }
}
