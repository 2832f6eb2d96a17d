using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Adds to the forcing capability a settable force state and a SetForce call that reports
    /// success as a bool.
    /// </summary>
    public interface IForcableValue : IForcableObject
    {
        ForceIoEnum Force { get; set; }

        bool SetForce(ForceIoEnum forceIoEnum);
    }
}
