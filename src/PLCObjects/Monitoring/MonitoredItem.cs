using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Flags enum where Watchlist is the zero value and All shares value 1 with Program.
    /// </summary>
    [Flags]
    public enum MonitoredItem
    {
        Watchlist = 0,
        Program = 1,
        All = 1
    }
}
