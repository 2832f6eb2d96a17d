/*
 * Flags for the sides a cell links to, one bit each, e.g. Up | Right = 9.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    [Flags]
    public enum Connections
    {
        None  = 0,
        Up    = 1,
        Down  = 2,
        Left  = 4,
        Right = 8
    }
}
