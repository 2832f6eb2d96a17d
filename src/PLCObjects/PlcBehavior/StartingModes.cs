/*
 * Controller start behaviours with implicit values 0 to 3, StartAsPreviousState being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior
{
    public enum StartingModes
    {
        StartAsPreviousState,
        StartInStop,
        StartInRun,
        StartAutoRunForced
    }
}
