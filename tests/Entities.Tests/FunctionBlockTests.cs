/*
 * Exercises the function block model against loaded sample projects: the factory's numbering,
 * parameter validation, memory-word usage, cloning and loading, the XML round trip, allocation
 * counts, motion task tables and user-defined block instances. Most tests call Load first and only
 * then build blocks with Create, so that the hardware, memory and management level those blocks
 * are checked against are already in place. Create draws on a factory singleton shared by every
 * test, and IsValid asks a single parameter whether it would accept a value. Tests that inspect
 * usages start a Host context first and read its PlcObjects registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    public class FunctionBlockTests
    {
        /// <summary>
        /// The factory is a process-wide singleton, so every test draws on the same instance.
        /// </summary>
        private static IFunctionBlockFactoryManager Factory
        {
            get { return FunctionBlockFactoryManager.Instance; }
        }

        /// <summary>
        /// The sample project with %MW0..%MW19, all the memory words of its CPU,, no pulse train
        /// output, no Ethernet and a Modbus serial line; <paramref name="more"/> adds the rest.
        /// </summary>
        private static ProjectDescriptor Load(Action<ProjectDescriptor> more = null)
        {
            // Order inside the callback matters: the sample is filled first, then the fixed limits
            // overwrite it, and more runs last so a test can undo any of them, as the Ethernet,
            // management-level and serial-protocol tests do.
            return Host.LoadProject(project =>
            {
                SampleProject.Fill(project);
                var plc = project.HardwareConfiguration.Plc;
                // Twenty memory words means %MW19 is the last one, which bounds the index and
                // buffer theories below.
                plc.Cpu.TechnicalConfiguration.MemoryWordsMax = 20;
                plc.Cpu.PulseTrainOutputs.Clear();
                plc.Cpu.HasEthernet = false;
                plc.SerialLineConfiguration.Protocol = Protocol.ProtocolModbus;
                plc.SerialLineConfiguration.IoScannerEntity.Drives.Clear();
                project.ManagementLevel = ManagementLevel.ML7;
                // Starts at 4 and stops before 20, adding %MW4 through %MW19 so every word up to
                // the CPU maximum exists as an object.
                for (int i = 4; i < 20; i++)
                {
                    project.SoftwareConfiguration.MemoryWords.Add(new MemoryWord { Index = i, Address = "%MW" + i });
                }
                more?.Invoke(project);
            });
        }

        /// <summary>
        /// Builds a standalone block through the factory and numbers it by hand: Index is set and
        /// Address is the type's base address with the index appended, so index 3 of a read block
        /// gives %READ_VAR3. The block belongs to no project; the final cast throws if type yields
        /// a class other than T.
        /// </summary>
        private static T Create<T>(ProgramElementTypes type, int index = 0) where T : IFunctionBlock
        {
            var block = Factory.CreateSingle(type);
            ((BasePlcObject)block).Index = index;
            ((BasePlcObject)block).Address = block.BaseAddress + index;
            return (T)block;
        }

        /// <summary>
        /// Finds the parameter by its value property name and asks it whether value would be
        /// accepted for this block, discarding the error list. Callers that pass a parameter Id
        /// rely on Id and value property name being the same string.
        /// </summary>
        private static bool IsValid(IFunctionBlock block, string parameter, object value)
        {
            List<string> errors;
            return block.GetParameterByValuePropertyName(parameter).IsValueValid(block, value, out errors);
        }

        /// <summary>
        /// Declares a pulse train output whose acceleration and deceleration limits are half and a
        /// quarter of maxVelocity, so 1000 gives 500 and 250 by integer division.
        /// </summary>
        private static void AddPto(ProjectDescriptor project, string address, PtoTypeEnum type, uint maxVelocity)
        {
            var output = new PulseTrainOutput { Address = address, Type = type };
            output.PtoObject.MaximumVelocity = maxVelocity;
            output.PtoObject.MaximumAcceleration = maxVelocity / 2;
            output.PtoObject.MaximumDeceleration = maxVelocity / 4;
            project.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs.Add(output);
        }

        // ---- the factory ----

        [Fact]
        public void FactoryCreatesAndNumbersEveryBlockType()
        {
            // Raises every per-type limit to 2 so that CreateAll yields exactly indices 0 and 1
            // for each of the 33 block types.
            var project = Load(p =>
            {
                var technical = p.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration;
                foreach (object limits in new object[] { technical.PtoConfiguration, technical.ComConfiguration, technical.DriveTechnicalConfiguration })
                {
                    // Reflection picks every int property whose name ends in Max on the three
                    // limit objects; RTC and data-logging limits live on the technical
                    // configuration itself and are set separately below.
                    foreach (var limit in limits.GetType().GetProperties().Where(l => l.Name.EndsWith("Max") && l.PropertyType == typeof(int)))
                    {
                        limit.SetValue(limits, 2);
                    }
                }
                technical.RtcMax = 2;
                technical.DataLoggingMax = 2;
            });
            var cpu = project.HardwareConfiguration.Plc.Cpu;

            Assert.Equal(33, Factory.FunctionBlockTypes.Count());
            foreach (var type in Factory.FunctionBlockTypes)
            {
                string baseAddress = Factory.GetFunctionBaseAddress(type);
                var blocks = Factory.CreateAll(cpu, type).Cast<BasePlcObject>().ToList();
                // Addresses are the base address followed by the index, so a limit of 2 gives, for
                // example, %MC_POWER_PTO0 and %MC_POWER_PTO1.
                Assert.Equal(new[] { baseAddress + "0", baseAddress + "1" }, blocks.Select(b => b.Address));
                Assert.Equal(new[] { 0, 1 }, blocks.Select(b => b.Index));
                Assert.Equal(type, ((IFunctionBlock)blocks[0]).ProgramElementType);
                // Creating by address is case-insensitive and needs no limit check: a lower-case
                // address with index 5 still yields the same class as the numbered blocks.
                Assert.IsType(blocks[0].GetType(), Factory.CreateSingle(baseAddress.ToLowerInvariant() + "5"));
                Assert.Contains(baseAddress, Factory.FunctionBlockBaseAddresses);
            }
            // With the power limit at 2, asking for indices 1 to 9 produces only index 1, since
            // index 2 and above exceed the limit.
            Assert.Equal(new[] { "%MC_POWER_PTO1" },
                Factory.CreateMissingFunctionBlocks(cpu, ProgramElementTypes.McPowerPto, 1, 9).Select(b => ((BasePlcObject)b).Address));
            // A timer is a plain PLC object, not a function block, so it has no base address and
            // cannot be created from its address.
            Assert.False(Factory.IsFunctionBlock(ProgramElementTypes.Timer));
            Assert.Equal(string.Empty, Factory.GetFunctionBaseAddress(ProgramElementTypes.Timer));
            Assert.Null(Factory.CreateSingle("%TM0"));
        }

        // ---- pins, parameters and their validation ----

        [Fact]
        public void EveryBlockAcceptsItsDefaultsAndRefusesValuesOutsideItsParameters()
        {
            Load();
            foreach (var type in Factory.FunctionBlockTypes)
            {
                // Index 0 is used throughout, so the checks run against the default-numbered
                // instance of each type.
                var block = Create<IFunctionBlock>(type);
                Assert.NotEmpty(block.Inputs);
                Assert.NotEmpty(block.Outputs);
                int refused = 0;
                foreach (IFunctionBlockParameterElement parameter in block.Parameters)
                {
                    // Lookup by value property name must return the very parameter object held by
                    // the block, not a copy.
                    Assert.Same(parameter, block.GetParameterByValuePropertyName(parameter.ValuePropertyName));
                    // The default value is passed under the parameter's Id while IsValid looks up
                    // by value property name, so this also requires the two names to agree for
                    // every parameter.
                    Assert.True(IsValid(block, parameter.Id, parameter.DefaultValue), type + "." + parameter.Id);
                    // An enumeration gets the value 12345, which the test expects no enum member
                    // to define; a range gets MaxValue plus one unless its maximum is
                    // int.MaxValue, where adding one would overflow; any other kind is skipped.
                    object outside = parameter.IsEnumeration ? Enum.ToObject(parameter.DefaultValue.GetType(), 12345)
                        : parameter.IsRange && (int)parameter.MaxValue < int.MaxValue ? (object)((int)parameter.MaxValue + 1) : null;
                    if (outside != null)
                    {
                        Assert.False(IsValid(block, parameter.Id, outside), type + "." + parameter.Id);
                        refused++;
                    }
                }
                // Each type must have at least one parameter whose out-of-bounds value was
                // refused, so no block may be free of checked parameters.
                Assert.True(refused > 0, type.ToString());
            }
        }

        /// <summary>
        /// Read and write blocks differ on remote device 0: the read block refuses it while the
        /// write block accepts it on the same Modbus serial line.
        /// </summary>
        [Theory]
        [InlineData(ProgramElementTypes.RtcFunctionBlock, "Year", 1999, false)]
        [InlineData(ProgramElementTypes.McHomePto, "Direction", Direction.McNegativeDirection, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "RemoteDeviceId", 0, false)]
        [InlineData(ProgramElementTypes.WriteVarBasic, "RemoteDeviceId", 0, true)]
        public void ParameterKindsBoundTheirValues(ProgramElementTypes type, string parameter, object value, bool expected)
        {
            Load();
            Assert.Equal(expected, IsValid(Create<IFunctionBlock>(type), parameter, value));
        }

        /// <summary>
        /// PTO0 is declared with a maximum velocity of 1000, so its limits are 1000, 500 and 250;
        /// LowVelocity is bounded by the block's HighVelocity of 300 instead. PTO1 is a plain pulse
        /// train output and valid, PTO2 is a PWM output and PTO3 is not declared.
        /// </summary>
        [Theory]
        [InlineData("HighVelocity", 1000, true)]
        [InlineData("HighVelocity", 1001, false)]
        [InlineData("Acceleration", 500, true)]
        [InlineData("Acceleration", 501, false)]
        [InlineData("Deceleration", 250, true)]
        [InlineData("Deceleration", 251, false)]
        [InlineData("LowVelocity", 300, true)]
        [InlineData("LowVelocity", 301, false)]
        [InlineData("Axis", PtoAxis.PTO1, true)]
        [InlineData("Axis", PtoAxis.PTO2, false)]
        [InlineData("Axis", PtoAxis.PTO3, false)]
        public void PtoParametersAreBoundedByTheAxisFoundByItsAddress(string parameter, object value, bool expected)
        {
            // The outputs are not listed in address order: PTO0 is the second one.
            Load(p =>
            {
                // The larger 5000 limits on %PTO1 and %PTO2 would let 1001 pass if the axis were
                // found by position rather than by address.
                AddPto(p, "%PTO1", PtoTypeEnum.PTO, 5000);
                AddPto(p, "%PTO0", PtoTypeEnum.PTO, 1000);
                AddPto(p, "%PTO2", PtoTypeEnum.PWM, 5000);
            });
            var home = Create<McHomePto>(ProgramElementTypes.McHomePto);
            home.Axis.Value = PtoAxis.PTO0;
            // Setting HighVelocity to 300 gives LowVelocity its upper bound for the LowVelocity
            // rows.
            home.HighVelocity.Value = 300;

            Assert.Equal(expected, IsValid(home, parameter, value));
        }

        [Fact]
        public void BlockUsedByAMotionTaskWithoutAxisIsConfiguredAndValidates()
        {
            Load(p => AddPto(p, "%PTO0", PtoTypeEnum.PTO, 1000));
            // The block's axis is left at its default, and the usage by motion task %MT0 is what
            // makes it count as configured.
            var move = Create<McMoveAbsolutePto>(ProgramElementTypes.McMoveAbsolutePto);
            move.AddUsage("%MT0");

            Assert.True(move.IsConfigured);
            // 5000 exceeds the 1000 maximum of %PTO0 yet is accepted, while 100001 is refused, so
            // the bound here is not taken from that output.
            Assert.True(IsValid(move, "Velocity", 5000));
            Assert.False(IsValid(move, "Velocity", 100001));
        }

        /// <summary>
        /// The accepted object types depend on the block: reading takes input words but not a
        /// single coil, writing takes single registers only at level ML7, and neither the write nor
        /// the write-read block accepts inputs or outputs.
        /// </summary>
        [Theory]
        [InlineData(ProgramElementTypes.ReadVarBasic, FBComObjTypeParameterEnums.IW, ManagementLevel.ML7, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, FBComObjTypeParameterEnums.SINGLE_COIL, ManagementLevel.ML7, false)]
        [InlineData(ProgramElementTypes.WriteVarBasic, FBComObjTypeParameterEnums.SINGLE_REG, ManagementLevel.ML7, true)]
        [InlineData(ProgramElementTypes.WriteVarBasic, FBComObjTypeParameterEnums.SINGLE_REG, ManagementLevel.ML3, false)]
        [InlineData(ProgramElementTypes.WriteVarBasic, FBComObjTypeParameterEnums.I, ManagementLevel.ML7, false)]
        [InlineData(ProgramElementTypes.WriteReadVarBasic, FBComObjTypeParameterEnums.MW, ManagementLevel.ML7, true)]
        [InlineData(ProgramElementTypes.WriteReadVarBasic, FBComObjTypeParameterEnums.Q, ManagementLevel.ML7, false)]
        public void ComObjectTypeDependsOnTheBlockAndTheLevel(ProgramElementTypes type, FBComObjTypeParameterEnums objType, ManagementLevel level, bool expected)
        {
            // The callback overrides the ML7 that Load sets, so ML3 really reaches the validation.
            Load(p => p.ManagementLevel = level);
            Assert.Equal(expected, IsValid(Create<IFunctionBlock>(type), "ObjType", objType));
        }

        [Theory]
        [InlineData(ProgramElementTypes.ReadVarBasic, FBComLinkParameterEnums.SerialLine1, false, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, FBComLinkParameterEnums.SerialLine2, true, false)]
        [InlineData(ProgramElementTypes.ReadVarBasic, FBComLinkParameterEnums.EthernetLink, true, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, FBComLinkParameterEnums.EthernetLink, false, false)]
        [InlineData(ProgramElementTypes.SendRecvMsgBasic, FBComLinkParameterEnums.EthernetLink, true, false)]
        public void ComLinkNeedsTheHardware(ProgramElementTypes type, FBComLinkParameterEnums link, bool hasEthernet, bool expected)
        {
            Load(p => p.HardwareConfiguration.Plc.Cpu.HasEthernet = hasEthernet);
            Assert.Equal(expected, IsValid(Create<IFunctionBlock>(type), "Link", link));
        }

        [Fact]
        public void EthernetRemoteDeviceMustBeADeclaredServer()
        {
            // Device 5 passes on the default serial link; the same value is refused once the link
            // is switched to Ethernet in this project.
            Load();
            var read = Create<ReadVarBasic>(ProgramElementTypes.ReadVarBasic);
            Assert.True(IsValid(read, "RemoteDeviceId", 5));
            read.Link.Value = FBComLinkParameterEnums.EthernetLink;
            Assert.False(IsValid(read, "RemoteDeviceId", 5));
        }

        /// <summary>
        /// With twenty words, three words starting at 17 end at %MW19 while starting at 18 would
        /// need %MW20; a single word at 20 is also outside. For inputs the limit follows other
        /// rules: index 18 passes with 32 inputs and fails with 33.
        /// </summary>
        [Theory]
        [InlineData(ProgramElementTypes.ReadVarBasic, "IndexData", FBComObjTypeParameterEnums.MW, 3, 17, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "IndexData", FBComObjTypeParameterEnums.MW, 3, 18, false)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "IndexData", FBComObjTypeParameterEnums.MW, 1, 20, false)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "IndexData", FBComObjTypeParameterEnums.I, 32, 18, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "IndexData", FBComObjTypeParameterEnums.I, 33, 18, false)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "Quantity", FBComObjTypeParameterEnums.MW, 0, 125, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "Quantity", FBComObjTypeParameterEnums.MW, 0, 126, false)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "Quantity", FBComObjTypeParameterEnums.I, 0, 2000, true)]
        [InlineData(ProgramElementTypes.ReadVarBasic, "Quantity", FBComObjTypeParameterEnums.I, 0, 2001, false)]
        [InlineData(ProgramElementTypes.WriteVarBasic, "Quantity", FBComObjTypeParameterEnums.MW, 0, 123, true)]
        [InlineData(ProgramElementTypes.WriteVarBasic, "Quantity", FBComObjTypeParameterEnums.MW, 0, 124, false)]
        [InlineData(ProgramElementTypes.WriteReadVarBasic, "ReadQuantity", FBComObjTypeParameterEnums.MW, 0, 126, false)]
        [InlineData(ProgramElementTypes.WriteReadVarBasic, "WriteQuantity", FBComObjTypeParameterEnums.MW, 0, 121, true)]
        [InlineData(ProgramElementTypes.WriteReadVarBasic, "WriteQuantity", FBComObjTypeParameterEnums.MW, 0, 122, false)]
        public void ComIndexAndQuantityStayInsideTheMemory(ProgramElementTypes type, string parameter, FBComObjTypeParameterEnums objType, int quantity, int value, bool expected)
        {
            Load();
            var block = Create<IFunctionBlock>(type);
            block.GetParameterByValuePropertyName("ObjType").Value = objType;
            // Zero leaves the block's default quantity in place; the write-read rows use zero
            // because they validate their own read and write quantities instead.
            if (quantity > 0)
            {
                block.GetParameterByValuePropertyName("Quantity").Value = quantity;
            }
            Assert.Equal(expected, IsValid(block, parameter, value));
        }

        [Fact]
        public void SendRecvMsgBuffersAreBytesInWords()
        {
            Load();
            var message = Create<SendRecvMsgBasic>(ProgramElementTypes.SendRecvMsgBasic);
            // Quantities are bytes packed into words: 5 bytes fill three words, so a buffer
            // starting at 17 ends at %MW19 and one starting at 18 would need %MW20.
            message.QuantityToSend.Value = 5;
            Assert.True(IsValid(message, "BufferToSend", 17));
            Assert.False(IsValid(message, "BufferToSend", 18));

            // A message that neither sends nor receives is refused; once the receive buffer has
            // one byte, sending nothing is accepted.
            message.SizeRecvBuffer.Value = 0;
            message.QuantityToSend.Value = 0;
            Assert.False(IsValid(message, "QuantityToSend", 0));
            message.SizeRecvBuffer.Value = 1;
            Assert.True(IsValid(message, "QuantityToSend", 0));
        }

        [Theory]
        [InlineData(DriveAxis.DRV1, true)]
        [InlineData(DriveAxis.DRV2, false)]
        [InlineData(DriveAxis.None, true)]
        public void DriveAxisMustBeScanned(DriveAxis axis, bool expected)
        {
            // Switching the serial line to the IO scanner and declaring only %DRV1 makes DRV1 the
            // single scanned drive; DRV2 is refused and None is accepted.
            Load(p =>
            {
                var serialLine = p.HardwareConfiguration.Plc.SerialLineConfiguration;
                serialLine.Protocol = Protocol.ProtocolIoScanner;
                serialLine.IoScannerEntity.Drives.Add(new Drive { Index = 1, Address = "%DRV1" });
            });
            Assert.Equal(expected, IsValid(Create<IFunctionBlock>(ProgramElementTypes.McJogAtv), "Axis", axis));
        }

        // ---- memory words used by communication blocks ----

        [Fact]
        public void CommunicationBlockReportsTheMemoryWordsItUses()
        {
            // The context is started before the project is loaded, and its PlcObjects registry is
            // where memory words record which blocks use them.
            var context = Host.Start();
            var project = Load(p =>
            {
                // Marking the block as used in a rung before adding it makes it an active consumer
                // of memory words.
                var block = Create<ReadVarBasic>(ProgramElementTypes.ReadVarBasic);
                block.AddUsage("Rung 1");
                p.SoftwareConfiguration.FunctionBlocks.Add(block);
            });
            var read = (ReadVarBasic)project.SoftwareConfiguration.FunctionBlocks.Single();
            read.IndexData.Value = 5;
            read.Quantity.Value = 3;

            // Five words starting at index 5 with quantity 3 gives %MW5, %MW6 and %MW7, and each
            // of them lists the block's address among its usages.
            var used = read.UpdateMemoryObjectsUsage();

            Assert.Equal(new[] { "%MW5", "%MW6", "%MW7" }, used.Select(u => u.MemoryObject.Address));
            Assert.Contains("%READ_VAR0", context.PlcObjects.GetPlcObject("%MW6").Usages);
            // Cleaning removes the block from its own list and from every memory word's usages.
            read.CleanMemoryObjectsUsage();
            Assert.Empty(read.UsedMemoryObjects);
            Assert.Empty(context.PlcObjects.GetPlcObject("%MW6").Usages);
            // A block nothing listens to still registers its words once used.
            var unwatched = Create<ReadVarBasic>(ProgramElementTypes.ReadVarBasic, 2);
            unwatched.IndexData.Value = 12;
            unwatched.AddUsage("Rung 2");
            Assert.Contains("%READ_VAR2", context.PlcObjects.GetPlcObject("%MW12").Usages);

            // Adding and then removing %READ_VAR1 must unregister its pins, while %READ_VAR10
            // added alongside stays resolvable; a pin address such as .Done resolves to the block
            // that owns it.
            var read1 = Create<ReadVarBasic>(ProgramElementTypes.ReadVarBasic, 1);
            project.SoftwareConfiguration.FunctionBlocks.Add(read1);
            project.SoftwareConfiguration.FunctionBlocks.Add(Create<ReadVarBasic>(ProgramElementTypes.ReadVarBasic, 10));
            project.SoftwareConfiguration.FunctionBlocks.Remove(read1);
            Assert.Null(context.PlcObjects.GetPlcObject("%READ_VAR1.Done"));
            Assert.IsType<ReadVarBasic>(context.PlcObjects.GetPlcObject("%READ_VAR10.Done"));
        }

        [Fact]
        public void EachCommunicationBlockCountsItsWords()
        {
            var project = Load(p =>
            {
                // All five blocks keep index 0 and are marked used, so each one reports words from
                // its own settings; the array order fixes the positions read back below.
                foreach (var type in new[] { ProgramElementTypes.ReadVarBasic, ProgramElementTypes.WriteReadVarBasic, ProgramElementTypes.SendRecvMsgBasic, ProgramElementTypes.SendRecvSMS, ProgramElementTypes.WriteVarBasic })
                {
                    var block = Create<IFunctionBlock>(type);
                    ((BasePlcObject)block).AddUsage("Rung 1");
                    p.SoftwareConfiguration.FunctionBlocks.Add(block);
                }
            });
            var blocks = project.SoftwareConfiguration.FunctionBlocks;
            var read = (ReadVarBasic)blocks.ElementAt(0);
            // Seventeen inputs packed sixteen to a word need two words, %MW0 and %MW1, starting
            // from the default index.
            read.ObjType.Value = FBComObjTypeParameterEnums.I;
            read.Quantity.Value = 17;
            var writeRead = (WriteReadVarBasic)blocks.ElementAt(1);
            // Writing covers %MW4 and %MW5 and reading covers %MW5 and %MW6; the overlap at %MW5
            // is reported once, giving three words.
            writeRead.IndexDataOut.Value = 4;
            writeRead.WriteQuantity.Value = 2;
            writeRead.IndexDataIn.Value = 5;
            writeRead.ReadQuantity.Value = 2;
            var message = (SendRecvMsgBasic)blocks.ElementAt(2);
            // Sending 5 bytes from %MW10 takes %MW10 to %MW12 and receiving 4 bytes at %MW12 takes
            // %MW12 and %MW13, so the union is %MW10 to %MW13.
            message.BufferToSend.Value = 10;
            message.QuantityToSend.Value = 5;
            message.BufferToRecv.Value = 12;
            message.SizeRecvBuffer.Value = 4;
            var write = (WriteVarBasic)blocks.ElementAt(4);
            ((BasePlcObject)write).RemoveUsage("Rung 1");

            // Each call recomputes the words from the current parameter values and returns them in
            // address order.
            Func<int, string[]> words = i => ((IMemoryObjectsConsumer)blocks.ElementAt(i)).UpdateMemoryObjectsUsage().Select(u => u.MemoryObject.Address).ToArray();
            Assert.Equal(new[] { "%MW0", "%MW1" }, words(0));
            Assert.Equal(new[] { "%MW4", "%MW5", "%MW6" }, words(1));
            Assert.Equal(new[] { "%MW10", "%MW11", "%MW12", "%MW13" }, words(2));
            Assert.Empty(words(3));
            Assert.Empty(words(4));
        }

        // ---- configure, clone, load, XML ----

        [Fact]
        public void BlocksAreConfiguredClonedAndLoaded()
        {
            var plc = Load().HardwareConfiguration.Plc;
            var timer = new TimerTM { Index = 1, Address = "%TM1", Preset = 50, Type = TimerTypeEnum.TOF };
            var loadedTimer = new TimerTM();
            // Load copies address, preset and timer type onto an existing instance.
            loadedTimer.Load(timer);
            Assert.Equal(new object[] { "%TM1", (ushort)50, TimerTypeEnum.TOF }, new object[] { loadedTimer.Address, loadedTimer.Preset, loadedTimer.Type });
            // A usage added to the clone does not appear on the original, so usage lists are not
            // shared by cloning.
            var timerClone = (TimerTM)timer.Clone();
            timerClone.AddUsage("Rung 1");
            Assert.Equal(new object[] { "%TM1", (ushort)50 }, new object[] { timerClone.Address, timerClone.Preset });
            Assert.Empty(timer.Usages);

            var counter = new HighSpeedCounter { Index = 0, Address = "%HSC0", Preset = 7, Type = HscTypeEnum.SimpleCounter };
            var counterClone = (HighSpeedCounter)counter.Clone();
            var fast = new FastCounter { Index = 1, Address = "%FC1", Symbol = "Pulses", Comment = "c" };
            var fastClone = (FastCounter)fast.Clone();
            Assert.Equal(new object[] { 1, "%FC1", "Pulses", "c" }, new object[] { fastClone.Index, fastClone.Address, fastClone.Symbol, fastClone.Comment });
            // A counter with a type and preset counts as configured, while a fresh one does not.
            Assert.True(counterClone.IsConfigured);
            Assert.Equal(7u, (uint)counterClone.Preset);
            Assert.False(new HighSpeedCounter().IsConfigured);
            // An input the new counter type no longer needs is released.
            var hsc = new HighSpeedCounter(2) { Index = 0, Address = "%HSC0", Type = HscTypeEnum.CounterOrDownCounter };
            // Each update recomputes the inputs the counter holds on this PLC; after the switch to
            // a simple counter only the first digital input keeps %HSC0 and the second is
            // released.
            hsc.UpdateIoUsage(plc);
            hsc.Type = HscTypeEnum.SimpleCounter;
            hsc.UpdateIoUsage(plc);
            Assert.Equal(new[] { "%HSC0" }, plc.Cpu.DigitalInputs[0].Usages);
            Assert.Empty(plc.Cpu.DigitalInputs[1].Usages);

            var move = Create<McMoveAbsolutePto>(ProgramElementTypes.McMoveAbsolutePto, 2);
            move.Velocity.Value = 700;
            // Changing the clone's velocity to 1 leaves the original at 700, so parameter values
            // are independent between clone and source.
            var moveClone = (McMoveAbsolutePto)move.Clone();
            moveClone.Velocity.Value = 1;
            var moveLoaded = Create<McMoveAbsolutePto>(ProgramElementTypes.McMoveAbsolutePto);
            // Load copies the velocity onto a block at index 0, while the clone keeps the source's
            // own address at index 2.
            moveLoaded.Load(move);
            Assert.Equal("%MC_MOVEABS_PTO2", moveClone.Address);
            Assert.Equal(700, move.Velocity.Value);
            Assert.Equal(700, moveLoaded.Velocity.Value);

            // A data-logging block only counts as configured once it has at least one record.
            var logger = Create<DataLoggingBlock>(ProgramElementTypes.DataLoggingBlock);
            Assert.False(logger.IsConfigured);
            logger.Records.Add(new DataLoggingRecord { Index = 0, Value = "%MW1" });
            Assert.True(logger.IsConfigured);
        }

        [Fact]
        public void SmsTablesLoadThroughTheBaseConfiguration()
        {
            Load();
            var source = Create<SendRecvSMS>(ProgramElementTypes.SendRecvSMS);
            source.Messages[3].Content = "Alarm";
            source.Timeout.Value = 20;
            FunctionBlockBase target = Create<SendRecvSMS>(ProgramElementTypes.SendRecvSMS, 1);

            // Called through the base class, the load still copies the SMS message table and the
            // timeout, so these reach the derived block.
            target.LoadConfiguration(source);

            Assert.Equal("Alarm", ((SendRecvSMS)target).Messages[3].Content);
            Assert.Equal(20, ((SendRecvSMS)target).Timeout.Value);
        }

        [Fact]
        public void DataLoggingTypeChangeIsNotifiedUnderItsName()
        {
            Load();
            var logger = Create<DataLoggingBlock>(ProgramElementTypes.DataLoggingBlock);
            // Collects every property name the block raises, so the test can check that the type
            // change is announced under DataLoggingType.
            var names = new List<string>();
            ((INotifyPropertyChanged)logger).PropertyChanged += (s, e) => names.Add(e.PropertyName);

            logger.DataLoggingType = DataLoggingType.EventLog;

            Assert.Contains("DataLoggingType", names);
        }

        [Fact]
        public void CollectionOfEveryBlockRoundTripsThroughXml()
        {
            // PTO0 with a 2000 maximum velocity gives the motion blocks an axis to resolve after
            // reading them back.
            Load(p => AddPto(p, "%PTO0", PtoTypeEnum.PTO, 2000));
            var blocks = new FunctionBlockCollection();
            foreach (var type in Factory.FunctionBlockTypes)
            {
                var block = Create<IFunctionBlock>(type, 3);
                ((BasePlcObject)block).Symbol = "S_" + type;
                // Only parameters writable offline are changed: enumerations take their last
                // member, short values take 9, ranges take their minimum plus one and anything
                // else takes 7, so every stored value differs from a fresh block's.
                foreach (IFunctionBlockParameterElement parameter in block.Parameters.Cast<IFunctionBlockParameterElement>().Where(p => p.OfflineAccessRight == AccessRight.ReadWrite))
                {
                    var values = parameter.IsEnumeration ? Enum.GetValues(parameter.DefaultValue.GetType()) : null;
                    parameter.Value = values != null ? values.GetValue(values.Length - 1)
                        : parameter.Value is short ? (object)(short)9 : parameter.IsRange ? (int)parameter.MinValue + 1 : 7;
                }
                blocks.Add(block);
            }
            var sms = blocks.OfType<SendRecvSMS>().Single();
            sms.Messages[0].Content = "Hello";
            sms.PhoneNumbers[15].Content = "+33";
            var logger = blocks.OfType<DataLoggingBlock>().Single();
            logger.MaxFileSize = 55;
            logger.Records.Add(new DataLoggingRecord { Index = 0, Value = "%MW1" });

            // Writes the collection under a FunctionBlocks element and reads it back into a new
            // collection, which is then compared block by block in the same order.
            var read = XmlRoundTrip.Through(blocks, "FunctionBlocks");

            Assert.Equal(blocks.Select(b => b.GetType()), read.Select(b => b.GetType()));
            for (int i = 0; i < blocks.Count; i++)
            {
                Assert.Equal(((BasePlcObject)blocks.ElementAt(i)).Address, ((BasePlcObject)read.ElementAt(i)).Address);
                Assert.Equal(((BasePlcObject)blocks.ElementAt(i)).Symbol, ((BasePlcObject)read.ElementAt(i)).Symbol);
                foreach (IFunctionBlockParameterElement parameter in blocks.ElementAt(i).Parameters.Cast<IFunctionBlockParameterElement>().Where(p => p.OfflineAccessRight == AccessRight.ReadWrite))
                {
                    var readParameter = read.ElementAt(i).GetParameterByValuePropertyName(parameter.ValuePropertyName);
                    Assert.Equal(parameter.Value, readParameter.Value);
                    // The maximum and the parameter class must also survive, so limits are rebuilt
                    // the same way after reading.
                    Assert.Equal(parameter.MaxValue, readParameter.MaxValue);
                    Assert.Equal(parameter.GetType(), readParameter.GetType());
                }
            }
            var readSms = read.OfType<SendRecvSMS>().Single();
            // The SMS tables keep sixteen entries, and the first message and the sixteenth phone
            // number come back with their content.
            Assert.Equal(16, readSms.Messages.Count);
            Assert.Equal("Hello", readSms.Messages[0].Content);
            Assert.Equal("+33", readSms.PhoneNumbers[15].Content);
            var readLogger = read.OfType<DataLoggingBlock>().Single();
            Assert.Equal(55, readLogger.MaxFileSize);
            Assert.Equal("%MW1", readLogger.Records.Single().Value);
            var readVelocity = read.OfType<McMoveVelocityPto>().Single();
            // PTO2 is not declared in this project, so the read block is not configured; switching
            // it to PTO0 makes 5000 exceed that output's 2000 maximum, showing the read block
            // resolves limits from the loaded project.
            readVelocity.Axis.Value = PtoAxis.PTO2;
            Assert.False(readVelocity.IsConfigured);
            readVelocity.Axis.Value = PtoAxis.PTO0;
            Assert.False(IsValid(readVelocity, "Velocity", 5000));
        }

        [Fact]
        public void PtoAllocationCountsFollowTheHighestAllocatedIndexAndTheCpu()
        {
            var project = Load(p =>
            {
                // Motion tasks get a limit of 4; each row gives the number of blocks declared and
                // the one index marked as used.
                p.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.PtoConfiguration.McMotionTaskPtoMax = 4;
                foreach (var (type, count, allocated) in new[] { (ProgramElementTypes.McMotionTaskPto, 3, 1), (ProgramElementTypes.McPowerPto, 3, 2), (ProgramElementTypes.McReadStsPto, 1, 0) })
                {
                    for (int i = 0; i < count; i++)
                    {
                        var block = Create<IFunctionBlock>(type, i);
                        if (i == allocated)
                        {
                            ((BasePlcObject)block).AddUsage("Rung 1");
                        }
                        p.SoftwareConfiguration.FunctionBlocks.Add(block);
                    }
                }
            });
            var blocks = project.SoftwareConfiguration.FunctionBlocks;

            // Only index 1 of the three motion tasks is used, and the allocated count is that
            // index plus one, 2, leaving 4 minus 2 available.
            Assert.Equal(2, blocks.MotionMotionTaskObjectsAllocated);
            Assert.Equal(2, blocks.MotionMotionTaskPtoObjectsStillAvailable);
            // The power block used at index 2 makes three single-axis objects allocated, although
            // blocks 0 and 1 are unused.
            Assert.Equal(3, blocks.MotionSingleAxisObjectsAllocated);
            Assert.Equal(83, blocks.MotionSingleAxisPtoObjectsStillAvailable);
            Assert.Equal(39, blocks.AdministrativePtoObjectsStillAvailable);
            // The power blocks count as 3, which matches both the three declared blocks and the
            // highest used index plus one.
            Assert.Equal(3, blocks.GetAllPtoObject(ProgramElementTypes.McPowerPto));
        }

        // ---- motion task tables and user-defined function block instances ----

        [Fact]
        public void MotionTaskTableAndUdfbInstanceAreBuilt()
        {
            var context = Host.Start();
            var project = Load(p =>
            {
                // Marking the table configured and giving its first step a type and velocity makes
                // it a usable %MT1.
                var table = new MotionTaskTable { Index = 1, Address = "%MT1", IsConfigured = true };
                table.MotionSteps[0].Type = MotionStepTypeEnum.MoveAbsolute;
                table.MotionSteps[0].Vel = "100";
                p.SoftwareConfiguration.MotionTaskTables.Add(table);
            });
            var motionTable = project.SoftwareConfiguration.MotionTaskTables.Single();
            var task = Create<McMotionTaskPto>(ProgramElementTypes.McMotionTaskPto);
            // Changing the clone's step leaves the original at 100, so the sixteen steps are not
            // shared with the clone.
            var tableClone = (MotionTaskTable)motionTable.Clone();
            tableClone.MotionSteps[0].Vel = "200";

            Assert.Equal(16, motionTable.MotionSteps.Count);
            Assert.Equal("100", motionTable.MotionSteps[0].Vel);
            Assert.Same(motionTable, context.PlcObjects.GetPlcObject("%MT1"));
            // Only %MT1 exists, so the motion task accepts table Mt1 and refuses Mt2.
            Assert.True(IsValid(task, "Table", PtoMotionTaskTable.Mt1));
            Assert.False(IsValid(task, "Table", PtoMotionTaskTable.Mt2));

            // The POU declares one input, one output, one word variable and one timer template
            // whose indexed object is a return value.
            var pou = new UserFunctionBlockPou("Fb", ManagementLevel.ML6);
            pou.Inputs.Add(new UserDefineFunctionBlockInput(pou.InputObjects[0], "IN1", 0));
            pou.Outputs.Add(new UserDefineFunctionBlockOutput(pou.OutputObjects[0], "OUT1", 0));
            pou.UserFunctionObjects.Add(new UserFunctionWordObject { Type = UserFunctionObjectType.Variable });
            var template = new TemplateFunctionBlock { Type = ProgramElementTypes.Timer, TemplateAddress = "%TM0" };
            template.IndexedUserFunctionObject.Type = UserFunctionObjectType.ReturnValue;
            pou.TemplateFunctionBlocks.Add(template);

            var udfb = new UserDefineFunctionBlock(pou, ManagementLevel.ML6) { Address = "%FB0" };
            // Updating with index 2 renames every inner object under %UDF1, from parameter words
            // to variables and return values.
            udfb.UpdateUdfbIndex(2);

            Assert.Equal("%UDF1.PARAMW0", udfb.Inputs.Single().UserFunctionObject.Address);
            Assert.Equal("%UDF1.RETW0", udfb.Outputs.Single().UserFunctionObject.Address);
            Assert.Equal(new[] { "%UDF1.VARW0" }, udfb.UserFunctionObjects.Select(o => o.Address));
            var instance = udfb.InstanceFunctionBlocks.Single();
            // The template instance is built from the timer template, so its inner block is a
            // TimerTM and its indexed object takes the return address %UDF1.RETW4.
            Assert.Equal("%UDF1.RETW4", instance.IndexedUserFunctionObject.Address);
            Assert.IsType<TimerTM>(instance.InternalTemplateFunctionBlock);
            // Input pins are named after the instance address followed by the input name, so %FB0
            // with IN1 gives %FB0.IN1.
            Assert.Equal(new[] { "%FB0.IN1" }, udfb.GetFunctionBlockInputs);
        }
    }
}
