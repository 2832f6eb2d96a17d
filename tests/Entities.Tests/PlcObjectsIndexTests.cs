/*
 * Exercises the PlcObjects index, which maps addresses and symbols to the PLC objects of the
 * loaded project. IndexProject adds memory bits, a named word, a custom bit symbol and two user
 * function block instances to the sample project, and IndexProject.Load returns the index that
 * Host.Start exposes after loading. The tests look objects up by plain, bit, table, member and
 * instance addresses, associate and dissociate symbols and comments, ask for editor suggestions
 * and track usages. The index is expected to follow later changes to CPU collections and to the
 * loaded project without being fetched again.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// A project with several objects of each kind: %I0.0-7, %Q0.0-3, %IW0.0, %M0-3, %MW0-4
    /// (%MW4 "Speed"), %TM0, the custom symbol "Flag" on %MW3:X2 and two instances %myFb0/%myFb1
    /// of a user function block whose name is in mixed case.
    /// </summary>
    internal static class IndexProject
    {
        public const string FbName = "myFb";

        /// <summary>
        /// Loading replaces the host's current project; the index is then read from Host.Start,
        /// which these tests call repeatedly to reach the running host.
        /// </summary>
        public static PlcObjects Load(string fbName = FbName)
        {
            Host.LoadProject(p => Fill(p, fbName));
            return Host.Start().PlcObjects;
        }

        public static void Fill(ProjectDescriptor project, string fbName)
        {
            SampleProject.Fill(project);
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            var software = project.SoftwareConfiguration;
            // The sample's analog inputs are replaced by a single %IW0.0 so that lookups and
            // suggestions see a known set.
            cpu.AnalogInputs.Clear();
            cpu.AnalogInputs.Add(new AnalogIO { Index = 0, Address = "%IW0.0" });
            for (int i = 0; i < 4; i++)
            {
                software.MemoryBits.Add(new MemoryBit { Index = i, Address = "%M" + i });
            }
            software.MemoryWords.Add(new MemoryWord { Index = 4, Address = "%MW4", Symbol = "Speed" });
            software.CustomSymbols.Add(new CustomSymbol { Index = 0, Address = "%MW3:X2", Symbol = "Flag" });
            // Two instances are allowed, giving %myFb0 and %myFb1; %myFb2 does not resolve.
            cpu.TechnicalConfiguration.UdfbInstanceMax = 2;
            // fbName defaults to the mixed-case myFb, and lookups such as %MYFB0.OUT1 show that
            // instance names match regardless of case.
            var pou = new UserFunctionBlockPou(fbName, project.ManagementLevel);
            pou.Inputs.Add(new UserDefineFunctionBlockInput { Name = "In1" });
            pou.Outputs.Add(new UserDefineFunctionBlockOutput { Name = "Out1" });
            // The word variable gives each instance a member whose bits the suggestions list, such
            // as %MYFB0.VAR0:X0.
            pou.UserFunctionObjects.Add(new UserFunctionWordObject { Type = UserFunctionObjectType.Variable });
            software.UserFunctionBlockPous.Add(pou);
        }
    }

    public class PlcObjectsIndexTests
    {
        [Fact]
        public void LoadedProjectIsIndexedAndLookedUp()
        {
            var index = IndexProject.Load();

            Assert.IsType<MemoryBit>(index.GetPlcObject("%M2"));
            Assert.IsType<AnalogIO>(index.GetPlcObject("%IW0.0"));
            Assert.IsType<TimerTM>(index.GetPlcObject("%TM0.Q"));
            Assert.IsType<UserDefineFunctionBlock>(index.GetPlcObject("%myFb1"));
            // %MW99 does not exist, and %MW3:X has no bit number, so neither resolves.
            Assert.Null(index.GetPlcObject("%MW99"));
            Assert.Null(index.GetPlcObject("%MW3:X"));
            bool isAllocated;
            // ContainsAddress reports whether the address exists; isAllocated is not checked here.
            Assert.True(index.ContainsAddress("%MW4", out isAllocated));
            Assert.False(index.ContainsAddress("%MW99", out isAllocated));
            var all = index.AllPlcObjects();
            // AllPlcObjects lists each object once, custom symbols included.
            Assert.Equal(all.Length, all.Distinct().Count());
            Assert.Contains(all, o => o is CustomSymbol && o.Address == "%MW3:X2");
        }

        /// <summary>
        /// Bits run from 0 to 15, so X16 is out of range. A table %MWn:k spans k words from n:
        /// %MW2:3 covers %MW2 to %MW4, which all exist, while %MW3:3 would need %MW5, so it is not
        /// contained. A table address is contained but resolves to no single object.
        /// </summary>
        [Theory]
        [InlineData("%MW3:X15", typeof(MemoryWord), true)]
        [InlineData("%MW3:X16", null, false)]
        [InlineData("%TM0.P", typeof(TimerTM), true)]
        [InlineData("%TM0.Z", null, false)]
        [InlineData("%MW3:", null, false)]
        [InlineData("%MW2:3", null, true)]
        [InlineData("%MW3:3", null, false)]
        [InlineData("%MYFB0.OUT1", typeof(UserDefineFunctionBlock), true)]
        [InlineData("%myFb2", null, false)]
        public void BitsMembersAndBlockNamesResolve(string address, Type expected, bool contained)
        {
            var index = IndexProject.Load();

            var found = index.GetPlcObject(address);
            bool isAllocated;
            Assert.Equal(expected, found == null ? null : found.GetType());
            Assert.Equal(contained, index.ContainsAddress(address, out isAllocated));
        }

        [Fact]
        public void BitExtractionsOfAWordIncludeItsCustomSymbols()
        {
            var index = IndexProject.Load();

            // A word lists itself first and then the custom symbols on its bits; asked for the
            // bit, the index lists the custom symbol before the word, and GetPlcObject with true
            // returns that custom symbol.
            Assert.Equal(new[] { "%MW3", "%MW3:X2" }, index.GetPlcObjectAndBitExtractions("%MW3").Select(o => o.Address));
            Assert.Equal(new[] { typeof(CustomSymbol), typeof(MemoryWord) }, index.GetPlcObjects("%MW3:X2").Select(o => o.GetType()));
            Assert.IsType<CustomSymbol>(index.GetPlcObject("%MW3:X2", true));
            Assert.Empty(index.GetPlcObjectAndBitExtractions("%MW99"));
        }

        [Fact]
        public void IndexFollowsCpuCollectionsAndReloads()
        {
            var index = IndexProject.Load();
            // The current project's CPU is edited directly, and the index loaded above must see
            // each change without being fetched again.
            var cpu = Host.Start().CurrentProject.HardwareConfiguration.Plc.Cpu;

            var analog = new AnalogIO { Index = 1, Address = "%IW0.1" };
            cpu.AnalogInputs.Add(analog);
            Assert.Same(analog, index.GetPlcObject("%IW0.1"));
            cpu.AnalogInputs.Remove(analog);
            Assert.Null(index.GetPlcObject("%IW0.1"));
            cpu.DigitalOutputs.Add(new DiscretOutput { Index = 4, Address = "%Q0.4" });
            Assert.Contains("%Q0.4", index.GetCoilAvailableAddresses(false));

            // Reloading the plain sample project drops the added bits and instances from the same
            // index object, while %MW2 still resolves.
            Host.LoadProject(SampleProject.Fill);
            Assert.Null(index.GetPlcObject("%M2"));
            Assert.Null(index.GetPlcObject("%myFb0"));
            Assert.IsType<MemoryWord>(index.GetPlcObject("%MW2"));
        }

        [Fact]
        public void ManualAllocationBoundsAllocatedWords()
        {
            Host.LoadProject(p =>
            {
                IndexProject.Fill(p, IndexProject.FbName);
                // Manual allocation with ForcedCount 3 allocates %MW0 to %MW2 only; %MW3 still
                // exists but is not allocated, and its bits follow the word.
                p.SoftwareConfiguration.MemoryWordsMemoryAllocation.Allocation = AllocationModeEnum.Manual;
                p.SoftwareConfiguration.MemoryWordsMemoryAllocation.ForcedCount = 3;
            });
            var index = Host.Start().PlcObjects;

            bool isAllocated;
            Assert.True(index.ContainsAddress("%MW2", out isAllocated));
            Assert.True(isAllocated);
            Assert.True(index.ContainsAddress("%MW3", out isAllocated));
            Assert.False(isAllocated);
            Assert.True(index.ContainsAddress("%MW3:X1", out isAllocated));
            Assert.False(isAllocated);
        }

        [Fact]
        public void SymbolsAndCommentsAreAssociatedAndDissociated()
        {
            var index = IndexProject.Load();

            // Association stores both the symbol and the comment, and GetAddress ignores case, as
            // start finds Start.
            Assert.True(index.Associate("%M1", "Start", "start button"));
            Assert.Equal("Start", index.GetSymbol("%M1"));
            Assert.Equal("start button", index.GetComment("%M1"));
            Assert.Equal("%M1", index.GetAddress("start"));
            Assert.True(index.ContainsSymbol("Start"));
            // Objects with symbols come in this order: the fill's %MW4 and %MW3:X2, then the newly
            // named %M1.
            Assert.Equal(new[] { "%MW4", "%MW3:X2", "%M1" }, index.GetObjectsWithSymbols().Select(o => o.Address));

            Assert.True(index.Dissociate("%M1", "Start"));
            Assert.False(index.ContainsSymbol("Start"));
            // After dissociation the symbol reads as an empty string, not null.
            Assert.Equal(string.Empty, index.GetSymbol("%M1"));
        }

        [Fact]
        public void CustomSymbolOnABitIsStoredInTheProjectUntilDissociated()
        {
            var index = IndexProject.Load();
            var customSymbols = Host.Start().CurrentProject.SoftwareConfiguration.CustomSymbols;

            // A symbol on a bit address creates a custom symbol that is stored in the project; a
            // missing word or a bit past 15 is refused.
            Assert.True(index.Associate("%MW2:X5", "Bit5", "fifth"));
            Assert.False(index.Associate("%MW99", "Absent", string.Empty));
            Assert.False(index.Associate("%MW2:X16", "TooFar", string.Empty));
            Assert.Equal(new[] { "%MW3:X2", "%MW2:X5" }, customSymbols.Select(c => c.Address));
            Assert.Equal("%MW2:X5", index.GetAddress("Bit5"));
            Assert.Equal("fifth", index.GetComment("%MW2:X5"));
            Assert.IsType<MemoryWord>(index.GetPlcObject("%MW2:X5"));

            // Dissociating Flag removes its custom symbol and renumbers the one left, so %MW2:X5
            // moves to index 0.
            Assert.True(index.Dissociate("%MW3:X2", "Flag"));
            Assert.Equal(new[] { "%MW2:X5" }, customSymbols.Select(c => c.Address));
            Assert.Equal(0, customSymbols[0].Index);
            Assert.Equal(string.Empty, index.GetSymbol("%MW3:X2"));
        }

        /// <summary>
        /// The symbol of a base address carries over to its bit, table, member, indexed and
        /// instance member forms, and GetAddress maps each symbolic form back to the same address.
        /// </summary>
        [Theory]
        [InlineData("%MW4:X3", "Speed:X3")]
        [InlineData("%MW1:3", "Table:3")]
        [InlineData("%TM0.Q", "Tempo.Q")]
        [InlineData("%MW4[%MW0]", "Speed[%MW0]")]
        [InlineData("%myFb0.In1", "Pump.In1")]
        public void SymbolsOfBitsMembersAndIndexesFollowTheirBase(string address, string symbol)
        {
            var index = IndexProject.Load();
            index.Associate("%MW1", "Table", string.Empty);
            index.Associate("%TM0", "Tempo", string.Empty);
            index.Associate("%myFb0", "Pump", string.Empty);

            Assert.Equal(symbol, index.GetSymbol(address));
            Assert.Equal(address, index.GetAddress(symbol));
            Assert.True(index.ContainsSymbol(symbol));
        }

        [Fact]
        public void DissociatingAllRemovesTheSymbolsOfTheBits()
        {
            var index = IndexProject.Load();
            index.Associate("%MW3", "Word3", string.Empty);

            // Clearing all on %MW3 removes the word's own symbol and the custom symbols on its
            // bits, and leaves symbols on other words, such as Speed.
            index.DissociateAllSymbolAndComment("%MW3");

            Assert.False(index.ContainsSymbol("Word3"));
            Assert.False(index.ContainsSymbol("Flag"));
            Assert.Empty(Host.Start().CurrentProject.SoftwareConfiguration.CustomSymbols);
            Assert.True(index.ContainsSymbol("Speed"));
        }

        [Fact]
        public void EditorSuggestsAddressesAndSymbols()
        {
            var index = IndexProject.Load();
            index.Associate("%M1", "Start", string.Empty);
            index.Associate("%TM0", "Tempo", string.Empty);

            // With true, asking for %M returns only the %M bits, not the %MW words.
            Assert.Equal(new[] { "%M0", "%M1", "%M2", "%M3" }, index.GetContactAddressSuggestions("%M", true));
            // Coil suggestions for 1 hold only the output %Q0.1 and the bit %M1; the input %I0.1
            // and the words are not offered.
            Assert.Equal(new[] { "%Q0.1", "%M1" }, index.GetCoilAddressSuggestions("1", false, false));
            Assert.Equal(new[] { "Start" }, index.GetContactSymbolSuggestions("st", true));
            Assert.Equal(new[] { "Start" }, index.GetCoilSymbolSuggestions("S", false, false));
            // Function block suggestions are filtered by element type, so the timer's symbol is
            // not offered for counters.
            Assert.Equal(new[] { "%TM0" }, index.GetFunctionBlockAddressSuggestions("%T", ProgramElementTypes.Timer));
            Assert.Equal(new[] { "Tempo" }, index.GetFunctionBlockSymbolSuggestions("te", ProgramElementTypes.Timer));
            Assert.Empty(index.GetFunctionBlockSymbolSuggestions("te", ProgramElementTypes.Counter));
            // %M1 has a symbol and is not listed as available; %Q0.0 is offered to contacts only
            // when the flag is false.
            Assert.DoesNotContain("%M1", index.GetContactAvailableAddresses(false));
            Assert.Contains("%Q0.0", index.GetContactAvailableAddresses(false));
            Assert.DoesNotContain("%Q0.0", index.GetContactAvailableAddresses(true));
            // Watchlist search matches symbols and addresses anywhere in the text regardless of
            // case, but a single letter returns nothing.
            Assert.Equal(new[] { "Speed" }, index.GetWatchlistSuggestions("PEED"));
            Assert.Contains("%MW3:X2", index.GetWatchlistSuggestions("mw3"));
            Assert.Empty(index.GetWatchlistSuggestions("m"));
        }

        [Fact]
        public void BitExtractionsAreSuggestedByAddressAndSymbol()
        {
            var index = IndexProject.Load();

            // Bit prefixes match as text, so x1 yields X1 and X10 to X15 but not X2; results come
            // back in upper case.
            Assert.Equal(new[] { "%MW3:X1", "%MW3:X10", "%MW3:X11", "%MW3:X12", "%MW3:X13", "%MW3:X14", "%MW3:X15" },
                index.GetContactAddressSuggestions("%mw3:x1", false));
            Assert.Equal(16, index.GetCoilAddressSuggestions("%MW4:", false, false).Count());
            // An input word's bits are offered to contacts but not to coils; where they are
            // offered, all 16 are listed.
            Assert.Empty(index.GetCoilAddressSuggestions("%IW0.0:", false, false));
            Assert.Equal(16, index.GetContactAddressSuggestions("%IW0.0:", false).Count());
            Assert.Equal(new[] { "Speed:X1", "Speed:X10", "Speed:X11", "Speed:X12", "Speed:X13", "Speed:X14", "Speed:X15" },
                index.GetContactSymbolSuggestions("speed:X1", false));
            // Flag is a bit symbol on a memory word: contacts may use it, but coils are not
            // offered it.
            Assert.Equal(new[] { "Flag" }, index.GetContactSymbolSuggestions("fl", false));
            Assert.Empty(index.GetCoilSymbolSuggestions("fl", false, false));
            // A lone ':' names no word: it lists the addresses that hold one.
            Assert.Contains("%MYFB0.VAR0:X0", index.GetContactAddressSuggestions(":", false));
            Assert.Equal(new string[0], index.GetCoilAddressSuggestions(":", false, false));
            Assert.Contains("Flag", index.GetContactSymbolSuggestions(":", false));
            Assert.Empty(index.GetCoilSymbolSuggestions(":", false, false));
        }

        [Fact]
        public void UserFunctionBlockInstancesAreSuggestedByTheirPouName()
        {
            var index = IndexProject.Load();
            index.Associate("%myFb1", "Pump", string.Empty);

            // Instances are filtered by their POU name, so another name yields none.
            Assert.Equal(new[] { "%myFb0", "%myFb1" }, index.GetFunctionBlockAddressSuggestions("%", ProgramElementTypes.UserDefineFunctionBlock, IndexProject.FbName));
            // After %myFb1 takes a symbol, only %myFb0 is listed as available.
            Assert.Equal(new[] { "%myFb0" }, index.GetFunctionBlockAvailableAddresses(null, ProgramElementTypes.UserDefineFunctionBlock, IndexProject.FbName));
            Assert.Empty(index.GetFunctionBlockAddressSuggestions("%", ProgramElementTypes.UserDefineFunctionBlock, "other"));
            // Instance members are offered as contact addresses when searched by member name.
            Assert.Contains("%MYFB0.OUT1", index.GetContactAddressSuggestions("out1", false));
        }

        [Fact]
        public void UsagesMarkAddressesUsed()
        {
            var index = IndexProject.Load();

            // UseDescriptor adds a usage under the given name with true and removes it with false.
            index.UseDescriptor("%M2", "HSC0", true);
            Assert.True(index.IsAddressUsed("%M2"));
            index.UseDescriptor("%M2", "HSC0", false);
            Assert.False(index.IsAddressUsed("%M2"));

            // The first list holds addresses that gain a usage and the second those that lose one;
            // a bit marks its word used, and a member marks its timer used whichever member is
            // asked for.
            index.UpdateUsageOfUsedObjects(new[] { "%MW1:X4", "%TM0.Q" }, new string[0], "Rung 1");
            Assert.True(index.IsAddressUsed("%MW1"));
            Assert.True(index.IsAddressUsed("%TM0.P"));
            // %TM0.Q is in both lists and is expected to stay used, while %MW1:X4 is released and
            // %M0 is taken.
            index.UpdateUsageOfUsedObjects(new[] { "%TM0.Q", "%M0" }, new[] { "%MW1:X4", "%TM0.Q" }, "Rung 1");
            Assert.False(index.IsAddressUsed("%MW1:X4"));
            Assert.True(index.IsAddressUsed("%TM0"));
            Assert.True(index.IsAddressUsed("%M0"));
            Assert.False(index.IsAddressUsed("%MW99"));
        }

        [Fact]
        public void UsageOfACustomSymbolAddressIsRemovedAsItWasAdded()
        {
            var index = IndexProject.Load();

            // A usage on a custom symbol's address marks both the custom symbol and its word, and
            // removing it clears both.
            index.UseDescriptor("%MW3:X2", "Rung 2", true);
            Assert.True(index.GetPlcObject("%MW3:X2", true).Used);
            Assert.True(index.IsAddressUsed("%MW3"));
            index.UseDescriptor("%MW3:X2", "Rung 2", false);
            Assert.False(index.IsAddressUsed("%MW3:X2"));
            Assert.False(index.IsAddressUsed("%MW3"));
        }

        [Fact]
        public void FilteringUsageAllocatesWithoutUsing()
        {
            Host.Start();
            var bit = new MemoryBit { Address = "%M9" };
            var changed = new System.Collections.Generic.List<string>();
            bit.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // The filtering usage allocates the bit without making it used, and it raises no Used
            // change.
            bit.AddUsage(LocalizationResources.FilteringUsage);
            Assert.True(bit.IsAllocated);
            Assert.False(bit.Used);
            Assert.DoesNotContain("Used", changed);
            bit.AddUsage("Rung 1");
            // Adding Rung 1 twice stores it once: the count of 2 is the filtering usage plus Rung
            // 1, and one removal releases the bit; Used is raised twice, once for each change.
            bit.AddUsage("Rung 1");
            Assert.True(bit.Used);
            Assert.Equal(2, bit.Usages.Count);
            bit.RemoveUsage("Rung 1");
            Assert.False(bit.Used);
            Assert.Equal(2, changed.Count(n => n == "Used"));
            // Removing the filtering usage last frees the allocation.
            bit.RemoveUsage(LocalizationResources.FilteringUsage);
            Assert.False(bit.IsAllocated);
        }

        [Fact]
        public void AssignedIoAppliesItsUsageToTheCpuPin()
        {
            IndexProject.Load();
            var project = Host.Start().CurrentProject;
            var plc = project.HardwareConfiguration.Plc;
            var input = plc.Cpu.DigitalInputs[2];
            input.AddUsage(LocalizationResources.FilteringUsage);
            input.Filtering = Filterings.Filterings12Ms;

            var assignedInput = new AssignedInput("HSC0.A", "%I0.2", "HSC0");
            // ApplyUsage needs a device, so it throws until AssociateDevice links the PLC.
            Assert.Throws<InvalidOperationException>(() => assignedInput.ApplyUsage());
            assignedInput.AssociateDevice(plc);
            Assert.True(assignedInput.IsAvailable);
            assignedInput.ApplyUsage();
            // Applying replaces the pin's usages with the assigned block's name, drops the
            // filtering usage and resets the filter to none.
            Assert.Equal(new[] { "HSC0" }, input.Usages);
            Assert.Equal(Filterings.FilteringsNoFilter, input.Filtering);
            Assert.True(Host.Start().PlcObjects.IsAddressUsed("%I0.2"));

            var assignedOutput = new AssignedOutput("PWM0.Q", "%Q0.1", "PWM0");
            assignedOutput.AssociateDevice(plc);
            assignedOutput.ApplyUsage();
            var other = new AssignedOutput("PLS0.Q", "%Q0.1", "PLS0");
            other.AssociateDevice(plc);
            // %Q0.1 is taken by PWM0, so another block cannot have it unless it is built with PWM0
            // in its extra argument, as sharing is; a clone keeps that availability.
            Assert.False(other.IsAvailable);
            var sharing = new AssignedOutput("PLS0.Q", "%Q0.1", "PLS0", new[] { "PWM0" });
            sharing.AssociateDevice(plc);
            Assert.True(sharing.IsAvailable);
            Assert.True(((AssignedIo)sharing.Clone()).IsAvailable);
            Assert.True(Host.Start().PlcObjects.IsAddressUsed("%Q0.1"));
        }
    }
}
