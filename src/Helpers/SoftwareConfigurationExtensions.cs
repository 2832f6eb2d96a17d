/*
 * Collects the IL/Ladder program units of a software configuration. It gathers them from the MAST
 * list, the periodic, event and free subroutines, the user function and user function block units,
 * and the transition and step units held inside Grafcet units of the MAST list. The MAST queries
 * filter with OfType, so Grafcet and IL/Ladder units can share that list. The Concat-based results
 * are lazy and read the collections only when enumerated. The methods that fill a List return a
 * snapshot taken at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Helpers
{
    public static class SoftwareConfigurationExtensions
    {
        public static IEnumerable<IlLadderPou> GetAllSubroutines(this SoftwareConfiguration softwareConfiguration)
        {
            // Cast lifts the periodic sequence to IlLadderPou so it can be concatenated with the
            // event and free lists, giving the order periodic, then event, then free.
            return softwareConfiguration.PeriodicPous.Cast<IlLadderPou>().Concat(softwareConfiguration.EventPous).Concat(softwareConfiguration.FreePous);
        }

        public static IEnumerable<IlLadderPou> GetAllIlLadderPous(this SoftwareConfiguration softwareConfiguration)
        {
            // Non-Grafcet units come first, followed by the units extracted from Grafcet charts.
            return GetAllIlLadderPousWithoutGrafcetPous(softwareConfiguration).Concat(
                GetAllIlLadderPousFromGrafcetPous(softwareConfiguration));
        }

        public static IEnumerable<IlLadderPou> GetAllIlLadderPousWithoutGrafcetPous(this SoftwareConfiguration softwareConfiguration)
        {
            // OfType drops the Grafcet units (and nulls) from the MAST list, so only directly
            // stored IL/Ladder units are yielded there.
            return softwareConfiguration.MastPous.OfType<IlLadderPou>().Concat(softwareConfiguration.GetAllSubroutines()).Concat(softwareConfiguration.UserFunctionPous).Concat(softwareConfiguration.UserFunctionBlockPous);
        }

        public static IEnumerable<IlLadderPou> GetAllIlLadderPousFromGrafcetPous(this SoftwareConfiguration softwareConfiguration)
        {
            // The filtered sequence is enumerated twice, so all transitions of every Grafcet unit
            // come before any step. For example, charts A{T1,S1} and B{T2,S2} give T1, T2, S1, S2.
            var grafcetPous = softwareConfiguration.MastPous.OfType<GrafcetPou>();
            var allIlLadderPous = new List<IlLadderPou>();
            foreach (var grafcetPou in grafcetPous)
            {
                allIlLadderPous.AddRange(grafcetPou.GetElementsOfType<GrafcetTransition>().Select(grafcetTransition => grafcetTransition.TransitionPou));
            }
            foreach (var grafcetPou in grafcetPous)
            {
                allIlLadderPous.AddRange(grafcetPou.GetElementsOfType<GrafcetNodeStep>().Select(grafcetNodeStep => grafcetNodeStep.StepIlLadderPou));
            }
            return allIlLadderPous;
        }

        /// <summary>
        /// Charts are searched in MAST order and the loop breaks on the first chart holding a step
        /// whose IL/Ladder unit has the given Id. The method returns null when no step matches or
        /// there are no Grafcet units.
        /// </summary>
        public static GrafcetNodeStep GetGrafcetNodeStep(this SoftwareConfiguration softwareConfiguration, Guid ilLadderPouId)
        {
            GrafcetNodeStep result = null;
            var grafcetStepPous = softwareConfiguration.MastPous.OfType<GrafcetPou>();
            foreach (var grafcetStepPou in grafcetStepPous)
            {
                var grafcetNodeSteps = grafcetStepPou.GetElementsOfType<GrafcetNodeStep>();
                result = grafcetNodeSteps.FirstOrDefault(grafcetNodeStep => grafcetNodeStep.StepIlLadderPou.Id.Equals(ilLadderPouId));
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list when the MAST list has no Grafcet units.
        /// </summary>
        public static IEnumerable<GrafcetTransition> GetAllGrafcetTransitions(this SoftwareConfiguration softwareConfiguration)
        {
            var allGrafcetTransitions = new List<GrafcetTransition>();
            var grafcetPous = softwareConfiguration.MastPous.OfType<GrafcetPou>();
            foreach (var grafcetPou in grafcetPous)
            {
                allGrafcetTransitions.AddRange(grafcetPou.GetElementsOfType<GrafcetTransition>());
            }
            return allGrafcetTransitions;
        }
    }
}
