/*
 * Access flags where ReadWrite (3) equals Read | Write, so HasFlag(Read) is true for ReadWrite.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using System;

    [Flags]
    public enum AccessRight
    {
        None = 0,
        Read = 1, 
        Write = 2, 
        ReadWrite = 3
    }
}
