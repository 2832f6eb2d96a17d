/*
 * Read-only flag telling whether an object is configured.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public interface IConfigurableObject
    {
        bool IsConfigured { get; }
    }
}
