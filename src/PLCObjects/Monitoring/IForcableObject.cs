namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// Exposes a single read-only flag telling whether the object accepts forcing.
    /// </summary>
    public interface IForcableObject
    {
        bool CanForce { get; }
    }
}
