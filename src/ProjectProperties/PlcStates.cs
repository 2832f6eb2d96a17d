namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// Controller states explicitly numbered 0 to 9; NotConnected is 0 and the default, Run is 2,
    /// Stop is 3, and the prefix changes to PlcState from 6 onward.
    /// </summary>
    public enum PlcStates
    {
        PlcStatesNotConnected = 0,
        PlcStatesNotConfigured = 1,
        PlcStatesRun = 2,
        PlcStatesStop = 3,
        PlcStatesHalted = 4,
        PlcStatesPowerLess = 5,
        PlcStateFwError = 6,
        PlcStateOsDownload = 7,
        PlcStatePowerUp = 8,
        PlcStateEmpty = 9
    }
}
