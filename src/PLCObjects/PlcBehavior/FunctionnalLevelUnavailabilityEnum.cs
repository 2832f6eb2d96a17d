/*
 * Reasons a functional level is unavailable; None is 0, meaning no reason.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior
{
    public enum FunctionnalLevelUnavailabilityEnum
    {
        None, 
        UnknownReference, 
        PtoConfigured
    }
}
