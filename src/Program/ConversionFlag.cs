/*
 * Flags for conversion options; NotMovingLine is currently the only bit besides None.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    [Flags]
    public enum ConversionFlag
    {
        None           = 0,
        NotMovingLine  = 1,
    }
}
