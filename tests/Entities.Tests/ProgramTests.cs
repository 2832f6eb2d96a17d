/*
 * Builds one sample program inside a freshly loaded project and checks how its program entities
 * behave: rung and grafcet indexing, cloning with or without new ids, renaming and removing user
 * function and function block calls during copy-paste, user function addresses, and watch list
 * renaming. Each test first calls SampleProgram.Load, which sets the host's management level,
 * fills the sample project and then adds this program's POUs through the LoadProject callback. The
 * tests then reach the built objects through the public fields of SampleProgram. Several tests
 * also read the shared registry through Host.Start().PlcObjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Example;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Tests
{
    /// <summary>
    /// A program loaded into the project: a master task of ladder and IL rungs and a grafcet chart
    /// (fork and junction), a periodic and an event POU, a user function "Scale" with parameters
    /// and a user function block "Motor" with an input and an output.
    /// </summary>
    internal sealed class SampleProgram
    {
        /// <summary>
        /// Public fields let each test reach the built POUs and grafcet elements directly after
        /// loading, without searching the software configuration.
        /// </summary>
        public IlLadderPou Main;
        public GrafcetPou Chart;
        public GrafcetNodeStep Step1, Step2, Step3;
        public GrafcetTransition Transition1, Transition2;
        public GrafcetAndFork Fork;
        public GrafcetAndJunction Junction;
        public PeriodicPou Periodic;
        public EventPou Event;
        public UserFunctionPou Scale;
        public UserFunctionBlockPou Motor;
        /// <summary>
        /// Descriptor returned by Host.LoadProject. Tests use its SoftwareConfiguration to add or
        /// clear POUs after loading.
        /// </summary>
        public ProjectDescriptor Project;

        /// <summary>
        /// Default level is ML7. The level is written to the host's current project before loading
        /// because Fill builds Motor from Host.Start().CurrentProject.ManagementLevel, so the
        /// block's word and input counts follow it.
        /// </summary>
        public static SampleProgram Load(ManagementLevel level = ManagementLevel.ML7)
        {
            var program = new SampleProgram();
            Host.Start().CurrentProject.ManagementLevel = level;
            program.Project = Host.LoadProject(project =>
            {
                // The standard sample content goes in first, and this program's POUs are appended
                // to the same software configuration inside the same load.
                SampleProject.Fill(project);
                program.Fill(project.SoftwareConfiguration);
            });
            return program;
        }

        /// <summary>
        /// Each element's Column is set to its position in the argument list, so three elements
        /// land in columns 0, 1 and 2 in the order given.
        /// </summary>
        public static RungEntity LadderRung(string name, params LadderEntity[] elements)
        {
            var rung = new RungEntity { Name = name, IsLadderSelected = true };
            for (int i = 0; i < elements.Length; i++)
            {
                elements[i].Column = i;
                rung.LadderElements.Add(elements[i]);
            }
            // Every ladder rung also carries one IL line. Rename tests use its presence to see
            // whether a rename cleared the rung's IL text: 1 line when nothing changed, 0 when an
            // expression or descriptor was rewritten.
            rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = "LD %I0.0" });
            return rung;
        }

        /// <summary>
        /// IL-only rung; IsLadderSelected stays at its default. Every line gets the comment "c",
        /// which the paste test checks survives renaming.
        /// </summary>
        public static RungEntity IlRung(string name, params string[] lines)
        {
            var rung = new RungEntity { Name = name };
            foreach (string line in lines)
            {
                rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = line, Comment = "c" });
            }
            return rung;
        }

        private void Fill(SoftwareConfiguration software)
        {
            // Master POU with three rungs. The first has a contact, a Motor block instance and a
            // coil on that instance's output. The second compares a Scale call and runs an
            // operation calling PreScale, which must stay unrenamed because it only ends in
            // "Scale". The third is IL calling Scale and using %Motor1.
            Main = new IlLadderPou("Main") { PouIndex = 1 };
            Main.RungEntities.Add(LadderRung("Start",
                new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Descriptor = "%I0.0", Symbol = "START", Comment = "start" },
                new LadderEntity { ElementType = ProgramElementTypes.UserDefineFunctionBlock, ElementName = "Motor", Descriptor = "%Motor0" },
                new LadderEntity { ElementType = ProgramElementTypes.Coil, Descriptor = "%Motor0.Q0", Symbol = "RUN" }));
            Main.RungEntities.Add(LadderRung("Scale",
                new LadderEntity { ElementType = ProgramElementTypes.Comparison, ComparisonExpression = "[Scale(%MW1) > 10]" },
                new LadderEntity { ElementType = ProgramElementTypes.Operation, OperationExpression = "%MW0 := PreScale(%MW1)" }));
            Main.RungEntities.Add(IlRung("Il", "LD %I0.1", "[ %MW2 := Scale (%MW3) ]", "BLK %Motor1"));
            // Rung indexes are refreshed once all three rungs are added.
            Main.UpdateRungIndexes();
            software.MastPous.Add(Main);

            // Chart loop: Step1 leads to Transition1, then the fork opens onto Step2 and Step3,
            // the junction closes them, and Transition2 returns to Step1. Every link is set by
            // hand in both directions, To and From.
            Chart = new GrafcetPou { Name = "Chart", PouIndex = 2 };
            Step1 = new GrafcetNodeStep(0, 0, 1) { IsInitialStep = true };
            Transition1 = new GrafcetTransition(1, 0);
            Fork = new GrafcetAndFork();
            Step2 = new GrafcetNodeStep(3, 0, 2);
            Step3 = new GrafcetNodeStep(3, 1, 3);
            Junction = new GrafcetAndJunction();
            Transition2 = new GrafcetTransition(5, 0);
            // Only Transition2 gets a rung here. Transition1 stays empty, so a test can add one
            // later and check how transition rungs are numbered.
            Transition2.TransitionPou.RungEntities.Add(IlRung("", "LD %I0.2"));
            Step2.StepIlLadderPou.RungEntities.Add(IlRung("", "LD %M0", "ST %Q0.1"));
            Step1.To = Transition1;
            Transition1.From = Step1;
            Transition1.To = Fork;
            Fork.From = Transition1;
            Fork.To.Add(Step2);
            Fork.To.Add(Step3);
            Step2.From = Fork;
            Step3.From = Fork;
            Step2.To = Junction;
            Step3.To = Junction;
            Junction.From.Add(Step2);
            Junction.From.Add(Step3);
            Junction.To = Transition2;
            Transition2.From = Junction;
            Transition2.To = Step1;
            Step1.From = Transition2;
            // Steps are added in the order Step1, Step2, Step3, so GetElementsOfType returns them
            // in that order and tests can index them as steps[0..2]. The trailing GrafcetCell has
            // no links.
            foreach (IGrafcetElement element in new IGrafcetElement[] { Step1, Transition1, Fork, Step2, Step3, Junction, Transition2, new GrafcetCell() })
            {
                Chart.Elements.Add(element);
            }
            software.MastPous.Add(Chart);

            // The periodic and event POUs each hold one IL rung. The event POU is linked to %I0.4,
            // which its clone must keep.
            Periodic = new PeriodicPou("Periodic");
            Periodic.RungEntities.Add(IlRung("", "LD %I0.3", "ST %Q0.2"));
            software.PeriodicPous.Add(Periodic);
            Event = new EventPou(0, "%I0.4");
            Event.RungEntities.Add(IlRung("", "LD %I0.4", "ST %Q0.3"));
            software.EventPous.Add(Event);

            // Scale holds a word parameter, a word variable, a float parameter and a word return
            // value. Tests expect the addresses %UDF0.PARAMW0, %UDF0.VARW0, %UDF0.PARAMF1 and
            // %UDF0.RETW0, so the parameter number counts both word and float parameters.
            Scale = new UserFunctionPou("Scale");
            Scale.UserFunctionObjects.Add(new UserFunctionWordObject { Type = UserFunctionObjectType.Parameter });
            Scale.UserFunctionObjects.Add(new UserFunctionWordObject { Type = UserFunctionObjectType.Variable });
            Scale.UserFunctionObjects.Add(new UserFunctionFloatObject { Type = UserFunctionObjectType.Parameter });
            Scale.UserFunctionObjects.Add(new UserFunctionWordObject { Type = UserFunctionObjectType.ReturnValue });
            Scale.RungEntities.Add(LadderRung("", new LadderEntity { ElementType = ProgramElementTypes.Operation, OperationExpression = "%RET0 := %PARAM0 * 2" }));
            // Tests expect index 1 to yield %UDF0 addresses. Likewise, Motor at index 2 later
            // yields %UDF1.
            Scale.UpdatePouIndex(1);
            software.UserFunctionPous.Add(Scale);

            // Motor's Run input is bound to its first input object and its Done output to its
            // first output object. Its rung calls Scale, so a Scale rename must reach the nested
            // block definition too.
            Motor = new UserFunctionBlockPou("Motor", Host.Start().CurrentProject.ManagementLevel);
            Motor.Inputs.Add(new UserDefineFunctionBlockInput(Motor.InputObjects[0], "Run", 0));
            Motor.Outputs.Add(new UserDefineFunctionBlockOutput(Motor.OutputObjects[0], "Done", 0));
            Motor.RungEntities.Add(LadderRung("", new LadderEntity { ElementType = ProgramElementTypes.Operation, OperationExpression = "%MW0 := Scale(%MW1)" }));
            Motor.UpdateUdfbPouIndex(1);
            software.UserFunctionBlockPous.Add(Motor);
        }
    }

    public class ProgramTests
    {
        /// <summary>
        /// Flattens, rung by rung, the rung id followed by its ladder element ids and instruction
        /// line ids. Comparing these sequences shows whether a copy kept or renewed every id.
        /// EventPou and PeriodicPou are passed in as well.
        /// </summary>
        private static IEnumerable<Guid> Ids(IlLadderPou pou)
        {
            return pou.RungEntities.SelectMany(r => new[] { r.Id }
                .Concat(r.LadderElements.Select(l => l.Id))
                .Concat(r.InstructionLines.Select(l => l.Id)));
        }

        /// <summary>
        /// Instruction line texts of a rung, in order, for comparing IL content after renames.
        /// </summary>
        private static string[] Lines(RungEntity rung)
        {
            return rung.InstructionLines.Select(l => l.InstructionLine).ToArray();
        }

        [Fact]
        public void IlLadderPouRungsAreRenumberedClonedAndDecomposed()
        {
            // A rung inserted at position 1 must push the others down. InitIndexes renumbers all
            // four rungs 0 to 3 by position.
            var program = SampleProgram.Load();
            var inserted = SampleProgram.IlRung("New", "LD %I0.5");
            program.Main.RungEntities.Insert(1, inserted);
            program.Main.InitIndexes();

            Assert.Equal(new[] { 0, 1, 2, 3 }, program.Main.RungEntities.Select(r => r.RungIndex));

            // The clone keeps rung names and strictly equal ladder elements. No rung, element or
            // line id is shared with the source.
            var clone = (IlLadderPou)program.Main.Clone();
            RungEntity start = program.Main.RungEntities[0], startClone = clone.RungEntities[0];
            Assert.Equal(program.Main.RungEntities.Select(r => r.Name), clone.RungEntities.Select(r => r.Name));
            Assert.True(startClone.LadderElements.Zip(start.LadderElements, (c, s) => c.Equals(s, true)).All(e => e));
            Assert.Empty(Ids(clone).Intersect(Ids(program.Main)));

            InstructionLineEntity line = inserted.InstructionLines[0];
            // The second call replaces the first decomposition instead of appending to it. The
            // copy constructor does not carry decompositions over.
            line.AddMultiOperandDecompositionInstructions(new[] { "LD %I0.5", "AND %I0.6" });
            line.AddMultiOperandDecompositionInstructions(new[] { "LD %I0.7" });
            Assert.Equal(new[] { "LD %I0.7" }, line.GetMultiOperandDecompositionInstructions);
            Assert.False(new InstructionLineEntity(line).HasMultiOperandDecompositionInstructions);
        }

        [Fact]
        public void GrafcetChartWithForkAndJunctionIsIndexedAndCloned()
        {
            var program = SampleProgram.Load();
            // Step POUs are numbered 1, 2, 3 in element order. Transition2's only rung gets index
            // 1, and Step2's POU is named "Step 2".
            program.Chart.InitIndexes();

            Assert.Equal(new[] { 1, 2, 3 }, program.Chart.GetElementsOfType<GrafcetNodeStep>().Select(s => s.StepIlLadderPou.PouIndex));
            Assert.Equal(1, program.Transition2.TransitionPou.RungEntities[0].RungIndex);
            Assert.Equal("Step 2", program.Step2.StepIlLadderPou.Name);

            // The clone keeps element types and order under new ids. Its links point at cloned
            // elements: the fork opens onto the second and third cloned steps, the junction closes
            // the same pair, and the last transition returns to the first cloned step.
            var clone = (GrafcetPou)program.Chart.Clone();
            Assert.Equal(program.Chart.Elements.Select(e => e.ElementType), clone.Elements.Select(e => e.ElementType));
            Assert.Empty(clone.Elements.Select(e => e.Id).Intersect(program.Chart.Elements.Select(e => e.Id)));
            var fork = clone.GetElementsOfType<GrafcetAndFork>().Single();
            var junction = clone.GetElementsOfType<GrafcetAndJunction>().Single();
            var steps = clone.GetElementsOfType<GrafcetNodeStep>().ToList();
            Assert.Equal(new IGrafcetElement[] { steps[1], steps[2] }, fork.To);
            Assert.Equal(fork.To, junction.From);
            Assert.Same(steps[0], clone.GetElementsOfType<GrafcetTransition>().Last().To);
            Assert.Equal(program.Chart.Name, clone.Name);
            Assert.Equal(2, steps[1].StepIlLadderPou.StepNumber);
            // Step rungs are copied too, not shared between chart and clone.
            Assert.NotSame(program.Step2.StepIlLadderPou.RungEntities[0], steps[1].StepIlLadderPou.RungEntities[0]);
        }

        [Fact]
        public void UserFunctionAndBlockObjectsGetTheirUdfAddresses()
        {
            var program = SampleProgram.Load();

            Assert.Equal(new[] { "%UDF0.PARAMW0", "%UDF0.VARW0", "%UDF0.PARAMF1", "%UDF0.RETW0" }, program.Scale.UserFunctionObjects.Select(o => o.Address));
            // Displayed parameter addresses count parameters only, so the float parameter shows as
            // %PARAM1 even though it is the third object.
            Assert.Equal(new[] { "%PARAM0", "%PARAM1" }, program.Scale.Parameters.Select(o => o.DisplayedAddress));
            Assert.Equal("%UDF0.PARAMW0:X0", program.Motor.Inputs[0].MainIoName);
            Assert.Equal("%UDF0.RETW0:X8", program.Motor.Outputs[0].MinorIoName);
            // Loading the function replaces its objects in the index.
            program.Scale.Load((UserFunctionPou)program.Scale.Clone());
            // After Load, the registry resolves the address to the newly loaded object rather than
            // the one it replaced.
            Assert.Same(program.Scale.UserFunctionObjects[0], Host.Start().PlcObjects.GetPlcObject("%UDF0.PARAMW0"));
            // Clearing the user function list is expected to remove Scale's objects from the
            // registry as well.
            program.Project.SoftwareConfiguration.UserFunctionPous.Clear();
            Assert.Null(Host.Start().PlcObjects.GetPlcObject("%UDF0.VARW0"));

            // A template block whose indexed object is a return value. Re-indexing Motor to 2 must
            // also readdress the template's object, to %UDF1.RETW4.
            var template = new TemplateFunctionBlock { Type = ProgramElementTypes.Timer };
            template.IndexedUserFunctionObject.Type = UserFunctionObjectType.ReturnValue;
            program.Motor.TemplateFunctionBlocks.Add(template);
            program.Motor.UpdateUdfbPouIndex(2);
            Assert.Equal("%UDF1.RETW4", template.IndexedUserFunctionObject.Address);
            Assert.Equal("%UDF1.PARAMW3", program.Motor.InputObjects[3].Address);

            // The clone rebinds the Run input to its own first input object and deep-copies the
            // template while keeping its address.
            var copy = (UserFunctionBlockPou)program.Motor.Clone();
            Assert.Equal(new[] { "Run" }, copy.Inputs.Select(i => i.Name));
            Assert.Same(copy.InputObjects[0], copy.Inputs[0].UserFunctionObject);
            Assert.NotSame(template, copy.TemplateFunctionBlocks.Single());
            Assert.Equal("%UDF1.RETW4", copy.TemplateFunctionBlocks.Single().IndexedUserFunctionObject.Address);
        }

        [Fact]
        public void ProgramIsCopiedAndPastedWithItsUdfAndUdfbRenamed()
        {
            var program = SampleProgram.Load();
            // The payload holds clones, so renaming it must leave the loaded program untouched, as
            // the last assertions check. Sanitizing runs before renaming.
            var payload = new MastPouCopyPaste();
            payload.FirstPous.Add((IlLadderPou)program.Main.Clone());
            payload.GrafcetPous.Add((GrafcetPou)program.Chart.Clone());
            payload.UserFunctionDefinitionPous.Add(new NestedUdf((UserFunctionPou)program.Scale.Clone(), 0));
            payload.UserFunctionBlockDefinitionPous.Add(new NestedUdfb((UserFunctionBlockPou)program.Motor.Clone(), 0));

            payload.SanitizeBeforePasting();
            payload.ReplaceUdfCall("Scale", "Scale2");
            payload.ReplaceUdfbInstance("Motor", "Motor2");

            // 3 rungs come from Main and 2 from the chart: Transition2's rung and Step2's rung.
            Assert.Equal(3 + 2, payload.RungEntities.Count());
            IlLadderPou pasted = payload.FirstPous[0];
            RungEntity start = pasted.RungEntities[0], scale = pasted.RungEntities[1], il = pasted.RungEntities[2];
            // Sanitizing blanks symbols and sets element names to "NONE" except on the block.
            // Renaming then turns %Motor0.Q0 into %Motor20.Q0, keeping the instance suffix after
            // the new name.
            Assert.All(start.LadderElements, e => Assert.Equal(string.Empty, e.Symbol));
            Assert.Equal(new[] { "NONE", "Motor2", "NONE" }, start.LadderElements.Select(e => e.ElementName));
            Assert.Equal("%Motor20.Q0", start.LadderElements[2].Descriptor);
            // The start rung's IL line is gone because its ladder content was rewritten. The IL
            // rung keeps every line comment.
            Assert.Empty(start.InstructionLines);
            Assert.Equal("[Scale2(%MW1) > 10]", scale.LadderElements[0].ComparisonExpression);
            Assert.Equal(new[] { "LD %I0.1", "[ %MW2 := Scale2 (%MW3) ]", "BLK %Motor21" }, Lines(il));
            Assert.Equal(new[] { "c", "c", "c" }, il.InstructionLines.Select(l => l.Comment));
            Assert.Equal("Scale2", payload.UserFunctionDefinitionPous[0].UserFunctionPou.Name);
            Assert.Equal("Motor2", payload.UserFunctionBlockDefinitionPous[0].UserFunctionBlockPou.Name);
            Assert.Equal("%MW0 := Scale2(%MW1)", payload.UserFunctionBlockDefinitionPous[0].UserFunctionBlockPou.RungEntities[0].LadderElements[0].OperationExpression);

            // Removing the Motor2 instance drops only the block element, leaving the contact and
            // the coil.
            payload.RemoveUdfbInstance("Motor2");
            Assert.Equal(new[] { "NormalContact", "Coil" }, start.LadderElements.Select(e => e.ElementType.ToString()));

            // The pasted POU joins Main and Chart, making three master POUs. Main still shows its
            // original name, symbol and block name.
            program.Project.SoftwareConfiguration.MastPous.Add(pasted);
            pasted.UpdatePouIndex(3);
            Assert.Equal(3, program.Project.SoftwareConfiguration.MastPous.Count);
            Assert.Equal("Start", program.Main.RungEntities[0].Name);
            Assert.Equal("START", program.Main.RungEntities[0].LadderElements[0].Symbol);
            Assert.Equal("Motor", program.Main.RungEntities[0].LadderElements[1].ElementName);
        }

        [Fact]
        public void WatchListIsRenamedOnceWithAVeto()
        {
            SampleProgram.Load();
            // The list is marked clean and compiled before the handler is attached, so later flags
            // come only from the renames below. The handler vetoes the name "Taken".
            var watchList = new WatchListEntity { Name = "Watch" };
            watchList.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%MW0" });
            watchList.SetDeepClean();
            watchList.ResetHasChangedSinceLastCompile();
            var renames = new List<string>();
            watchList.Renaming += (s, e) => { renames.Add(e.OldValue + ">" + e.NewValue); e.Cancel = e.NewValue == "Taken"; };

            // A vetoed rename keeps the old name and does not flag a change since the last
            // compile.
            watchList.Name = "Taken";
            Assert.Equal("Watch", watchList.Name);
            Assert.False(watchList.HasChangedSinceLastCompile);

            watchList.Name = "Motors";
            Assert.Equal("Motors", watchList.Name);
            Assert.True(watchList.HasChangedSinceLastCompile);
            // Setting the current name again raises no Renaming event, so only two attempts are
            // recorded.
            watchList.Name = "Motors";
            Assert.Equal(new[] { "Watch>Taken", "Watch>Motors" }, renames);

            var item = new WatchListItemEntity();
            // Load copies the address from another item.
            item.Load(watchList.WatchListItemEntities[0]);
            Assert.Equal("%MW0", item.Address);
        }

        /// <summary>
        /// Whatever the starting indexes are (all zero, out of order, or duplicated), InitIndexes
        /// gives the three steps 1, 2 and 3 in element order.
        /// </summary>
        [Theory]
        [InlineData(new[] { 0, 0, 0 }, new[] { 1, 2, 3 })]
        [InlineData(new[] { 2, 3, 0 }, new[] { 1, 2, 3 })]
        [InlineData(new[] { 1, 1, 3 }, new[] { 1, 2, 3 })]
        public void GrafcetStepsGetDistinctIncreasingIndexes(int[] before, int[] after)
        {
            var program = SampleProgram.Load();
            var steps = program.Chart.GetElementsOfType<GrafcetNodeStep>().ToList();
            for (int i = 0; i < steps.Count; i++)
            {
                steps[i].StepIlLadderPou.PouIndex = before[i];
            }

            program.Chart.InitIndexes();

            Assert.Equal(after, steps.Select(s => s.StepIlLadderPou.PouIndex));
        }

        [Fact]
        public void TransitionRungTakesTheTransitionPosition()
        {
            // Both existing transition rungs start at 7, and an extra transition with no rung is
            // inserted first in the chart. After InitIndexes, Transition1 and Transition2 are
            // still expected to get rungs 1 and 2.
            var program = SampleProgram.Load();
            program.Transition1.TransitionPou.RungEntities.Add(new RungEntity { RungIndex = 7 });
            program.Transition2.TransitionPou.RungEntities[0].RungIndex = 7;
            program.Chart.Elements.Insert(0, new GrafcetTransition(9, 9));

            program.Chart.InitIndexes();

            Assert.Equal(new[] { 1, 2 }, new[] { program.Transition1, program.Transition2 }.Select(t => t.TransitionPou.RungEntities[0].RungIndex));
        }

        [Fact]
        public void CopiesKeepIdsOnlyWhenAskedTo()
        {
            var program = SampleProgram.Load();

            // Passing an id to the copy constructor keeps the POU id and every rung, element and
            // line id, while still copying the rung objects.
            var kept = new IlLadderPou(program.Main, program.Main.Id);
            Assert.Equal(program.Main.Id, kept.Id);
            Assert.Equal(Ids(program.Main), Ids(kept));
            Assert.NotSame(program.Main.RungEntities[0], kept.RungEntities[0]);

            // Clone renews the POU id and every inner id.
            var renewed = (IlLadderPou)program.Main.Clone();
            Assert.NotEqual(program.Main.Id, renewed.Id);
            Assert.Empty(Ids(renewed).Intersect(Ids(program.Main)));

            // The EventPou copy constructor keeps ids, while Clone renews them and keeps the
            // linked event.
            var eventCopy = new EventPou(program.Event);
            Assert.Equal(program.Event.Id, eventCopy.Id);
            Assert.Equal(Ids(program.Event), Ids(eventCopy));
            var eventClone = (EventPou)program.Event.Clone();
            Assert.Empty(Ids(eventClone).Intersect(Ids(program.Event)));
            Assert.Equal("%I0.4", eventClone.LinkedEvent);

            // Building a PeriodicPou from another POU renews ids, while FreePou built from the
            // periodic POU keeps its rung ids.
            var periodic = new PeriodicPou((IlLadderPou)program.Periodic);
            Assert.NotEqual(program.Periodic.Id, periodic.Id);
            Assert.Empty(Ids(periodic).Intersect(Ids(program.Periodic)));
            Assert.Equal(Ids(program.Periodic), Ids(new FreePou(program.Periodic)));

            // A chart copied with its id keeps equal elements and records no old-to-new id pairs.
            var chartKept = new GrafcetPou(program.Chart, program.Chart.Id);
            Assert.Equal(program.Chart.Elements, chartKept.Elements);
            Assert.Empty(chartKept.DictOldIdNewId);

            var ladder = program.Main.RungEntities[0].LadderElements[0];
            // A cloned ladder element gets a new id and starts with no deep dirty flag.
            Assert.NotEqual(ladder.Id, ladder.Clone().Id);
            Assert.False(ladder.Clone().IsDeepDirty());
        }

        [Theory]
        [InlineData(0, "%I0.0", Connections.Left, true, true)]
        [InlineData(0, "%I0.0", Connections.Up, true, false)]
        [InlineData(1, "%I0.0", Connections.Left, false, false)]
        [InlineData(0, "%I0.1", Connections.Left, false, false)]
        public void LadderElementsCompareByPlaceAndContent(int column, string otherDescriptor, Connections otherConnection, bool equal, bool strictEqual)
        {
            SampleProgram.Load();
            var element = new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Descriptor = "%I0.0", Symbol = "A" };
            var other = new LadderEntity { ElementType = ProgramElementTypes.NormalContactNoBranch, Column = column, Descriptor = otherDescriptor, Symbol = "B" };
            other.ChosenConnection = otherConnection;

            Assert.Equal(equal, element.Equals(other));
            Assert.Equal(strictEqual, element.Equals(other, true));
        }

        [Theory]
        [InlineData("[%MW0 := Scale(%MW1)]", "[%MW0 := Scale2(%MW1)]")]
        [InlineData("[%MW0 := Scale (%MW1) + Scale(2)]", "[%MW0 := Scale2 (%MW1) + Scale2(2)]")]
        [InlineData("[%MW0 := PreScale(%MW1)]", "[%MW0 := PreScale(%MW1)]")]
        [InlineData("[%MW0 := Scale]", "[%MW0 := Scale]")]
        public void UdfCallsAreRenamedInLadderAndIlRungs(string expression, string renamed)
        {
            SampleProgram.Load();
            var ladder = SampleProgram.LadderRung("", new LadderEntity { ElementType = ProgramElementTypes.Operation, OperationExpression = expression });
            var il = SampleProgram.IlRung("", "LD %I0.0", expression);
            var payload = new RungCopyPaste { Rungs = { ladder, il } };

            payload.ReplaceUdfCall("Scale", "Scale2");

            Assert.Equal(renamed, ladder.LadderElements[0].OperationExpression);
            // The ladder rung's one IL line is dropped only when its expression actually changed.
            Assert.Equal(expression == renamed ? 1 : 0, ladder.InstructionLines.Count);
            Assert.Equal(new[] { "LD %I0.0", renamed }, Lines(il));
        }

        [Theory]
        [InlineData(ProgramElementTypes.NormalContact, "%Motor3.Q1", "%Motor23.Q1")]
        [InlineData(ProgramElementTypes.ResetCoil, "%Motor12", "%Motor212")]
        [InlineData(ProgramElementTypes.Coil, "%Motor.Q1", "%Motor.Q1")]
        [InlineData(ProgramElementTypes.Coil, "%BigMotor0.Q1", "%BigMotor0.Q1")]
        public void UdfbInstancesAreRenamedInLadderAndIlRungs(ProgramElementTypes type, string descriptor, string renamed)
        {
            SampleProgram.Load();
            var ladder = SampleProgram.LadderRung("", new LadderEntity { ElementType = type, Descriptor = descriptor });
            var il = SampleProgram.IlRung("", "LD " + descriptor);
            var payload = new RungCopyPaste { Rungs = { ladder, il } };

            payload.ReplaceUdfbInstance("Motor", "Motor2");

            Assert.Equal(renamed, ladder.LadderElements[0].Descriptor);
            Assert.Equal(descriptor == renamed ? 1 : 0, ladder.InstructionLines.Count);
            Assert.Equal(new[] { "LD " + renamed }, Lines(il));
        }

        [Fact]
        public void OnlyTheNamedUdfbBlockIsRemoved()
        {
            SampleProgram.Load();
            // Only the block element named Motor is removed, including inside nested block
            // definitions. The coil also named Motor and the Pump block stay.
            var block = new LadderEntity { ElementType = ProgramElementTypes.UserDefineFunctionBlock, ElementName = "Motor", Descriptor = "%Motor0" };
            var other = new LadderEntity { ElementType = ProgramElementTypes.UserDefineFunctionBlock, ElementName = "Pump", Descriptor = "%Pump0" };
            var coil = new LadderEntity { ElementType = ProgramElementTypes.Coil, ElementName = "Motor", Descriptor = "%Motor0.Q0" };
            var nested = new UserFunctionBlockPou("Outer", ManagementLevel.ML7);
            nested.RungEntities.Add(SampleProgram.LadderRung("", block));
            var payload = new RungCopyPaste { Rungs = { SampleProgram.LadderRung("", other, coil) } };
            payload.UserFunctionBlockDefinitionPous.Add(new NestedUdfb(nested, 0));

            payload.RemoveUdfbInstance("Motor");

            // The nested rung loses its only element and its IL line. The outer rung, unchanged,
            // keeps its single IL line.
            Assert.Empty(nested.RungEntities[0].LadderElements);
            Assert.Empty(nested.RungEntities[0].InstructionLines);
            Assert.Equal(new[] { other, coil }, payload.Rungs[0].LadderElements);
            Assert.Single(payload.Rungs[0].InstructionLines);
        }

        [Fact]
        public void WatchListLoadedFromAnotherKeepsReportingItsChanges()
        {
            SampleProgram.Load();
            var source = new WatchListEntity { Name = "Source" };
            source.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%MW1" });
            var watchList = new WatchListEntity { Name = "Watch" };
            int renamings = 0;
            watchList.Renaming += (s, e) => renamings++;

            // Load copies the name without raising Renaming. After clean and compile marks, adding
            // an item must still flag a change and deep dirtiness, so the loaded item list is
            // still tracked.
            watchList.Load(source);
            watchList.SetDeepClean();
            watchList.ResetHasChangedSinceLastCompile();
            watchList.WatchListItemEntities.Add(new WatchListItemEntity { Address = "%MW2" });

            Assert.Equal("Source", watchList.Name);
            Assert.Equal(0, renamings);
            Assert.Equal(new[] { "%MW1", "%MW2" }, watchList.WatchListItemEntities.Select(i => i.Address));
            Assert.True(watchList.HasChangedSinceLastCompile);
            Assert.True(watchList.IsDeepDirty());
        }

        [Theory]
        [InlineData(ManagementLevel.ML7, 4, 9)]
        [InlineData(ManagementLevel.ML5, 1, 8)]
        public void UdfbWordsAndIosFollowTheManagementLevel(ManagementLevel level, int words, int inputs)
        {
            var program = SampleProgram.Load();
            var source = new UserFunctionBlockPou("Big", ManagementLevel.ML7);
            for (int i = 0; i < 9; i++)
            {
                source.Inputs.Add(new UserDefineFunctionBlockInput(source.InputObjects.GetInputObjectFromIndex(i), "In" + i, i));
            }

            Assert.Equal(words, new UserFunctionBlockPou("New", level).InputObjects.Count);
            var copy = new UserFunctionBlockPou(source, null, level);
            Assert.Equal(words, copy.InputObjects.Count);
            Assert.Equal(inputs, copy.Inputs.Count);
            // The eighth input is expected to be bound to the copy's first input word object, not
            // to the source's object.
            Assert.Same(copy.InputObjects[0], copy.Inputs[7].UserFunctionObject);
        }

        /// <summary>
        /// Cloning does not carry the source's subscribers. Changes on the source raise nothing on
        /// the copy's handler, which sees only its own change with the copy as sender.
        /// </summary>
        [Fact]
        public void ClonedUdfObjectDoesNotShareItsSubscribers()
        {
            SampleProgram.Load();
            var source = new UserFunctionWordObject { Type = UserFunctionObjectType.Parameter };
            var copy = (UserFunctionWordObject)source.Clone();
            var senders = new List<object>();
            copy.PropertyChanged += (s, e) => senders.Add(s);

            MonitorableValueHelper.SetMonitorablePropertyValue(source, "5");
            // The monitorable value "5" is overwritten, so the source ends at 7.
            source.Value = 7;
            copy.Value = 8;

            Assert.Equal((short?)7, source.Value);
            Assert.Equal(new object[] { copy }, senders);
        }
    }
}
