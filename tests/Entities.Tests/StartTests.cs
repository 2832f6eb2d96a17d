/*
 * Starts the host, loads the sample project, then checks that the context resolves addresses to
 * typed PLC objects, gives null for %MW99, and that both configurations report no deep dirty state
 * after loading.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadedProjectIsIndexedByAddress()
        {
            // The context is taken before loading, so these lookups assume it reflects the project
            // loaded afterwards.
            var context = Host.Start();
            var project = Host.LoadProject(SampleProject.Fill);

            Assert.IsType<DiscretInput>(context.PlcObjects.GetPlcObject("%I0.3"));
            Assert.IsType<MemoryWord>(context.PlcObjects.GetPlcObject("%MW2"));
            Assert.IsType<TimerTM>(context.PlcObjects.GetPlcObject("%TM0"));
            Assert.Null(context.PlcObjects.GetPlcObject("%MW99"));
            Assert.False(project.HardwareConfiguration.IsLocalDeepDirty() || project.SoftwareConfiguration.IsLocalDeepDirty());
        }
    }
}
