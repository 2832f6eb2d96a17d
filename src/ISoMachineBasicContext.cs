using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// Interface that can be used by components to access current opened project and applicative context.
    /// </summary>
    public interface ISoMachineBasicContext
    {
        /// <summary>
        /// Gets current opened project
        /// </summary>
        ProjectDescriptor CurrentProject { get; }
        /// <summary>
        /// Get-only like CurrentProject, so consumers read these but cannot replace them through
        /// this interface.
        /// </summary>
        PlcObjects PlcObjects { get; }
        IApplicationContext ApplicationContext { get; }
    }
}
