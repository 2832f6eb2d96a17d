using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Flags for page details; five single bits sum to All = 31, while AlarmView = 20 reuses the
    /// PageIndex | HelpText bits (16 + 4).
    /// </summary>
    [Flags]
    public enum EPageInfo
    {
        None = 0,
        Type = 1,
        Title = 2,
        HelpText = 4,
        PasswordProtected = 8,
        PageIndex = 16,
        AlarmView = 20,

        All = 31
    }
}
