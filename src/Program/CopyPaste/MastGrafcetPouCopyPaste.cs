/*
 * Holds Grafcet POUs for copy-paste and gathers the rungs of their steps and transitions into one
 * list. Unlike the SelectMany-based copy-paste types, this getter builds a new list on every call,
 * so each result is a snapshot.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class MastGrafcetPouCopyPaste : ProgramCopyPaste
    {
        #region Constructors (1) 

        public MastGrafcetPouCopyPaste()
        {
            GrafcetPous = new List<GrafcetPou>();
        }

        #endregion Constructors 

        #region Public Properties (1) 

        public List<GrafcetPou> GrafcetPous { get; set; }

        #endregion Public Properties 

        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            get
            {
                 var list = new List<RungEntity>();
                foreach (var action in GrafcetPous)
			    {
                    // Within each POU, every step rung is added before any transition rung,
                    // whatever the order of Elements. Elements that are neither steps nor
                    // transitions are skipped.
                    foreach (var stepEntity in action.Elements.OfType<GrafcetNodeStep>())
                    {
                        list.AddRange(stepEntity.StepIlLadderPou.RungEntities);
                    }

                    // Example: a POU whose Elements are S1, T1, S2, each holding one rung, yields
                    // S1, S2, T1, and the next POU's rungs follow.
                    foreach (var transtion in action.Elements.OfType<GrafcetTransition>())
                    {
                        list.AddRange(transtion.TransitionPou.RungEntities);
                    }
			    }
                return list;
            }
        }

        #endregion Override Public Properties 
    }
}
