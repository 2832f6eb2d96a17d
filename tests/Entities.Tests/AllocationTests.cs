using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// Memory objects sized to the CPU, their allocation, and the balancing of function block
    /// instances.
    /// </summary>
    public class AllocationTests
    {
        /// <summary>
        /// A CPU of 16 memory words, 8 memory bits and 4 constant words, with its memory objects.
        /// </summary>
        private static void SmallCpu(ProjectDescriptor project)
        {
            var limits = new TechnicalConfiguration { MemoryWordsMax = 16, InternalBitsMax = 8, MemoryConstantWordsMax = 4 };
            project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration = limits;
            Host.CreateMemoryObjects(project);
        }

        private static bool? Allocated(string address)
        {
            bool isAllocated;
            return Host.Start().PlcObjects.ContainsAddress(address, out isAllocated) ? isAllocated : (bool?)null;
        }

        [Fact]
        public void MemoryOfTheCpuIsIndexedWithItsManualAllocation()
        {
            Host.Start();
            Host.LoadProject(project =>
            {
                SmallCpu(project);
                project.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation = AllocationModeEnum.Manual;
                project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount = 6;
            });

            Assert.Equal(15, AddressParser.GetLimitationFollowingAddress("%MW0"));
            Assert.True(Allocated("%MW5"));
            Assert.False(Allocated("%MW6"));
            Assert.Null(Allocated("%MW16"));
        }

        /// <summary>
        /// In manual mode an object is allocated below the forced count of its kind; double words
        /// and floats take two words. A forced count past the CPU's limit allocates only what the
        /// CPU has.
        /// </summary>
        [Theory]
        [InlineData("%MD4", true)]
        [InlineData("%MD5", false)]
        [InlineData("%MF4", true)]
        [InlineData("%MF14", false)]
        [InlineData("%KW2", true)]
        [InlineData("%KW3", false)]
        [InlineData("%KD1", true)]
        [InlineData("%KF2", false)]
        [InlineData("%M7", true)]
        public void ManualAllocationFollowsTheForcedCount(string address, bool allocated)
        {
            Host.Start();
            Host.LoadProject(project =>
            {
                SmallCpu(project);
                var software = project.SoftwareConfiguration;
                foreach (var allocation in new[] { software.MemoryWordsMemoryAllocation, software.ConstantWordsMemoryAllocation, software.MemoryBitsMemoryAllocation })
                {
                    allocation.Allocation = AllocationModeEnum.Manual;
                }
                software.MemoryWordsMemoryAllocation.ForcedCount = 6;
                software.ConstantWordsMemoryAllocation.ForcedCount = 3;
                software.MemoryBitsMemoryAllocation.ForcedCount = 20;
            });

            Assert.Equal(allocated, Allocated(address));
        }

        /// <summary>
        /// In automatic mode everything is allocated offline; once connected, objects up to the
        /// last one in use are, and the first memory word always is.
        /// </summary>
        [Fact]
        public void AutomaticAllocationFollowsTheLastObjectInUseWhileConnected()
        {
            var context = Host.Start();
            Host.LoadProject(SmallCpu);
            context.CurrentProject.SoftwareConfiguration.MemoryBits[2].AddUsage("rung 1");
            var application = (ApplicationContext)context.ApplicationContext;

            Assert.True(Allocated("%M5"));
            application.IsConnected = true;
            try
            {
                Assert.True(Allocated("%M2"));
                Assert.False(Allocated("%M3"));
                Assert.True(Allocated("%MW0"));
                Assert.False(Allocated("%MW1"));
            }
            finally
            {
                application.IsConnected = false;
            }
            Assert.True(Allocated("%M5"));
        }

        /// <summary>
        /// A project uploaded in automatic mode is allocated up to its forced count, two words
        /// per double word; a forced count past the memory objects records nothing.
        /// </summary>
        [Theory]
        [InlineData("%MW4", true)]
        [InlineData("%MW5", false)]
        [InlineData("%MD3", true)]
        [InlineData("%MD4", false)]
        [InlineData("%M0", false)]
        public void UploadedAutomaticAllocationFollowsTheForcedCount(string address, bool allocated)
        {
            var context = Host.Start();
            var application = (ApplicationContext)context.ApplicationContext;
            application.IsConnected = true;
            try
            {
                Host.LoadProject(project =>
                {
                    SmallCpu(project);
                    project.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount = 5;
                    project.SoftwareConfiguration.MemoryBitsMemoryAllocation.ForcedCount = 40;
                }, new ProjectLoadedEventArgs { FromUpload = true });

                Assert.Equal(allocated, Allocated(address));
            }
            finally
            {
                application.IsConnected = false;
            }
        }

        /// <summary>
        /// The limits are those of the project's CPU at the time of the call, also when the CPU's
        /// configuration was replaced.
        /// </summary>
        [Fact]
        public void LimitsFollowTheCpuOfTheProject()
        {
            var context = Host.Start();
            Host.LoadProject(SmallCpu);
            Assert.Equal(16, PlcObjectLimitationConstants.MemoryWordLimitation);

            Host.LoadProject(project => project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration = new TechnicalConfiguration { MemoryWordsMax = 40 });

            Assert.Equal(40, PlcObjectLimitationConstants.MemoryWordLimitation);
            Assert.Equal(38, AddressParser.GetLimitationFollowingAddress("%MD0"));
        }

        private static IFunctionBlock[] Blocks(ProgramElementTypes type)
        {
            return Host.Start().CurrentProject.SoftwareConfiguration.FunctionBlocks[type];
        }

        /// <summary>
        /// A CPU allowing 4 instances of power and of move-velocity PTO blocks, with 4 power blocks
        /// and the given move-velocity blocks.
        /// </summary>
        private static void LoadPtoBlocks(int moveVelocityBlocks)
        {
            Host.LoadProject(project =>
            {
                var cpu = project.HardwareConfiguration.Plc.Cpu;
                cpu.TechnicalConfiguration = new TechnicalConfiguration();
                cpu.TechnicalConfiguration.PtoConfiguration.McPowerPtoMax = 4;
                cpu.TechnicalConfiguration.PtoConfiguration.McMoveVelPtoMax = 4;
                var factory = FunctionBlockFactoryManager.Instance;
                foreach (var block in factory.CreateAll(cpu, ProgramElementTypes.McPowerPto).Concat(factory.CreateMissingFunctionBlocks(cpu, ProgramElementTypes.McMoveVelocityPto, 0, moveVelocityBlocks)))
                {
                    project.SoftwareConfiguration.FunctionBlocks.Add(block);
                }
            });
        }

        /// <summary>
        /// When a single-axis PTO block becomes used, the other single-axis types are given their
        /// instances up to what the CPU allows, and these are indexed.
        /// </summary>
        [Fact]
        public void UsingAPtoBlockBalancesTheInstancesOfItsFamily()
        {
            var context = Host.Start();
            LoadPtoBlocks(1);

            ((BasePlcObject)Blocks(ProgramElementTypes.McPowerPto)[0]).AddUsage("rung 1");

            Assert.Equal(4, Blocks(ProgramElementTypes.McMoveVelocityPto).Length);
            Assert.NotNull(context.PlcObjects.GetPlcObject("%MC_MOVEVEL_PTO3"));
        }

        /// <summary>
        /// Instances past the allocated ones and the remaining count are removed, and the caller is
        /// told only when the count changed.
        /// </summary>
        [Fact]
        public void InstancesPastTheAllocatedAndRemainingOnesAreRemoved()
        {
            var context = Host.Start();
            LoadPtoBlocks(4);
            ((BasePlcObject)Blocks(ProgramElementTypes.McMoveVelocityPto)[1]).AddUsage("rung 1");

            Assert.True(context.PlcObjects.UpdateIFunctionBlockCollection(ProgramElementTypes.McMoveVelocityPto, 1));
            Assert.Equal(new[] { 0, 1, 2 }, Blocks(ProgramElementTypes.McMoveVelocityPto).Select(b => ((BasePlcObject)b).Index));
            Assert.Null(context.PlcObjects.GetPlcObject("%MC_MOVEVEL_PTO3"));
            Assert.False(context.PlcObjects.UpdateIFunctionBlockCollection(ProgramElementTypes.McMoveVelocityPto, 1));
        }

        /// <summary>
        /// Each user function block gets the CPU's number of instances when the project is loaded,
        /// numbered after the user functions and blocks.
        /// </summary>
        [Fact]
        public void UserFunctionBlocksGetTheirInstancesOnLoad()
        {
            var context = Host.Start();
            Host.LoadProject(project =>
            {
                project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration = new TechnicalConfiguration { UdfbInstanceMax = 2 };
                project.SoftwareConfiguration.UserFunctionBlockPous.Add(new UserFunctionBlockPou("FB_A", project.ManagementLevel));
                project.SoftwareConfiguration.UserFunctionBlockPous.Add(new UserFunctionBlockPou("FB_B", project.ManagementLevel));
            });

            var instances = context.CurrentProject.SoftwareConfiguration.UserDefineFunctionBlocks;
            Assert.Equal(new[] { "%FB_A0", "%FB_A1", "%FB_B0", "%FB_B1" }, instances.Select(i => i.Address));
            Assert.IsType<UserDefineFunctionBlock>(context.PlcObjects.GetPlcObject("%FB_B1"));

            context.CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.Clear();
            Assert.Empty(instances);
            Assert.Null(context.PlcObjects.GetPlcObject("%FB_B1"));
            Assert.Empty(context.PlcObjects.AllPlcObjects().OfType<UserFunctionObject>());
        }
    }
}
