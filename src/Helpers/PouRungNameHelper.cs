/*
 * Builds the localized labels shown for program units and their rungs by filling resource
 * templates with indexes, names and numbers. PouDisplayedName puts PouPrefix, the unit's name and
 * PouSuffix into one template, and either the prefix or the suffix may come back null when it does
 * not apply. Rung labels use a short template when the rung has no name, and a long template
 * followed by the name when it has one. Rungs are numbered differently by parent: ladder rungs
 * show RungIndex as is, while rungs under a transition show RungIndex + 1. The class keeps no
 * state, so its methods can be called in any order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Helpers
{
    public static class PouRungNameHelper
    {
        public static string PouDisplayedName(ProgramOrganizationUnits programOrganizationUnits, PouType pouType)
        {
            // String.Format writes a null argument as empty text, so a subroutine shows no index
            // prefix and any other unit shows no suffix part.
            return String.Format(CultureInfo.CurrentUICulture,
                                 LocalizationResources.DisplayedNameTemplate,
                                 PouPrefix(programOrganizationUnits, pouType),
                                 programOrganizationUnits.Name,
                                 PouSuffix(programOrganizationUnits));
        }

        /// <summary>
        /// Return prefix of input pou. 
        /// </summary>
        public static string PouPrefix(ProgramOrganizationUnits programOrganizationUnits, PouType pouType)
        {

            // Ladder and Grafcet units show their PouIndex. Subroutines get no prefix, because
            // their number appears in the suffix instead.
            if (pouType == PouType.IlLadder || pouType == PouType.Grafcet)
            {
                if (programOrganizationUnits is Subroutine)
                {
                    return null;
                }

                // An empty or null name selects PouIndexWithoutNameTemplate instead of
                // PouIndexTemplate. Both templates are filled with PouIndex.
                if (String.IsNullOrEmpty(programOrganizationUnits.Name))
                {
                    return String.Format(CultureInfo.CurrentUICulture,
                                         LocalizationResources.PouIndexWithoutNameTemplate,
                                         programOrganizationUnits.PouIndex);
                }
                else
                {
                    return String.Format(CultureInfo.CurrentUICulture,
                                         LocalizationResources.PouIndexTemplate, programOrganizationUnits.PouIndex);
                }
            }

            // Step units must be GrafcetStepPou instances, because both branches cast to that type
            // to read StepNumber. An unnamed step uses the default step name template.
            if (pouType == PouType.Step)
            {
                if (String.IsNullOrEmpty(programOrganizationUnits.Name))
                {
                    return String.Format(CultureInfo.CurrentUICulture,
                                         LocalizationResources.DefaultGrafcetStepName,
                                         ((GrafcetStepPou)programOrganizationUnits).StepNumber);
                }
                else
                {
                    return String.Format(CultureInfo.CurrentUICulture,
                                         LocalizationResources.GrafcetStepIndexTemplate,
                                         ((GrafcetStepPou)programOrganizationUnits).StepNumber);
                }
            }

            // Any other unit type gets no prefix.
            return null;
        }

        /// <summary>
        /// Return suffix of input pou. 
        /// </summary>
        public static string PouSuffix(ProgramOrganizationUnits programOrganizationUnits)
        {
            var subroutine = programOrganizationUnits as Subroutine;

            if (subroutine == null)
            {
                return null;
            }

            // Unlike the other labels, the number is formatted with the invariant culture.
            // FormatDetails then wraps the result in the parenthesis template.
            return FormatDetails(String.Format(CultureInfo.InvariantCulture, LocalizationResources.SrNumberTemplate, subroutine.Number));

        }

        /// <summary>
        /// Return displayedName : without pou name if no pou name
        /// </summary>
        public static string RungDisplayedName(RungEntity rungEntity, PouType parentPouType)
        {
            // Example: a rung with RungIndex 2 and the name "Init" under a transition gives the
            // long transition template filled with 3, followed by "Init". With an empty name it
            // gives only the short template filled with 3.
            switch (parentPouType)
            {
                case PouType.Transition:
                    {
                        return string.IsNullOrEmpty(rungEntity.Name) ? TransitionParentPouRungPrefix(rungEntity) : TransitionParentPouRungPrefix(rungEntity) + rungEntity.Name;
                    }
                default:
                    {
                        return string.IsNullOrEmpty(rungEntity.Name) ? IlLadderParentPouRungPrefix(rungEntity) : IlLadderParentPouRungPrefix(rungEntity) + rungEntity.Name;
                    }
            }
        }
        /// <summary>
        /// Returns the same index text that RungDisplayedName puts before the name, chosen by the
        /// same empty-name test, but without adding the name.
        /// </summary>
        public static string RungTextBefore(RungEntity rungEntity, PouType parentPouType)
        {
            switch (parentPouType)
                {
                    case PouType.Transition:
                    {
                        return string.Format(string.IsNullOrEmpty(rungEntity.Name) ? LocalizationResources.TransitionIndexTemplateShort : LocalizationResources.TransitionIndexTemplateLong, rungEntity.RungIndex + 1);
                    }
                    default:
                    {
                        return string.Format(string.IsNullOrEmpty(rungEntity.Name) ? LocalizationResources.RungIndexTemplateShort : LocalizationResources.RungIndexTemplateLong, rungEntity.RungIndex);
                    }
                }
        }

        /// <summary>
        /// Return the rung prefix:
        /// short template if no ladder rung name,
        /// long template if ladder rung name
        /// </summary>
        public static string IlLadderParentPouRungPrefix(RungEntity rungEntity)
        {
            // A named rung takes the long template filled with RungIndex. An unnamed rung is
            // passed to IlLadderParentPouRungDisplayedIndex.
            return string.IsNullOrEmpty(rungEntity.Name) ? IlLadderParentPouRungDisplayedIndex(rungEntity) : string.Format(LocalizationResources.RungIndexTemplateLong, rungEntity.RungIndex);
        }

        public static string IlLadderParentPouRungDisplayedIndex(RungEntity rungEntity)
        {
            return string.Format(LocalizationResources.RungIndexTemplateShort, rungEntity.RungIndex);
        }

        /// <summary>
        /// Return the transition prefix:
        /// short template if no transition rung name,
        /// long template if transition rung name
        /// </summary>
        public static string TransitionParentPouRungPrefix(RungEntity rungEntity)
        {
            // Makes the same choice as for ladder rungs, except that the index is one-based:
            // RungIndex 0 is shown as 1.
            return string.IsNullOrEmpty(rungEntity.Name)
                       ? TransitionParentPouRungDisplayedIndex(rungEntity)
                       : string.Format(LocalizationResources.TransitionIndexTemplateLong, rungEntity.RungIndex + 1);
        }

        public static string TransitionParentPouRungDisplayedIndex(RungEntity rungEntity)
        {
            return string.Format(LocalizationResources.TransitionIndexTemplateShort, rungEntity.RungIndex + 1);
        }

        /// <summary>
        /// Null or empty details give an empty string, not empty parentheses.
        /// </summary>
        private static string FormatDetails(string detailsString)
        {
            return !String.IsNullOrEmpty(detailsString)
                       ? String.Format(CultureInfo.CurrentUICulture, LocalizationResources.ParenthesisTemplate, detailsString)
                       : string.Empty;
        }
    }
}
