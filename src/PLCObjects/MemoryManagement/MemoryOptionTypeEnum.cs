/*
 * Flags for memory content; each option has its own bit, so they combine, e.g. Program | Firmware
 * = 17.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    [Flags]
    public enum MemoryOptionTypeEnum
    {
        None = 0,
        Program = 1,
        LogFile = 1 << 1,
        PostConf = 1 << 2,
        Memories = 1 << 3,
        Firmware = 1 << 4
    }
}
