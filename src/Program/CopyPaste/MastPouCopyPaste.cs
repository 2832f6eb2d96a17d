/*
 * Holds the three parts of a main-task copy: IL/ladder POUs placed first, Grafcet POUs, and
 * IL/ladder POUs placed last. RungEntities builds a fresh list on every call and keeps that
 * three-part order.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class MastPouCopyPaste : ProgramCopyPaste
    {
        #region Constructors (1) 

        public MastPouCopyPaste()
        {
            FirstPous = new List<IlLadderPou>();
            GrafcetPous = new List<GrafcetPou>();
            LastPous = new List<IlLadderPou>();
        }

        #endregion Constructors 

        #region Public Properties (3) 

        public List<IlLadderPou> FirstPous { get; set; }
        public List<GrafcetPou> GrafcetPous { get; set; }
        public List<IlLadderPou> LastPous { get; set; }

        #endregion Public Properties 

        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            get
            {
                var list = new List<RungEntity>();
                // The order is fixed: the FirstPous rungs, then for each Grafcet POU its step
                // rungs followed by its transition rungs, then the LastPous rungs.
                list.AddRange(FirstPous.SelectMany(p => p.RungEntities));

                foreach (var action in GrafcetPous)
			    {
                    foreach (var stepEntity in action.Elements.OfType<GrafcetNodeStep>())
                    {
                        list.AddRange(stepEntity.StepIlLadderPou.RungEntities);
                    }

                    foreach (var transtion in action.Elements.OfType<GrafcetTransition>())
                    {
                        list.AddRange(transtion.TransitionPou.RungEntities);
                    }
			    }
                
                // Example: FirstPous with 2 rungs, one Grafcet POU holding a one-rung step and a
                // one-rung transition, and LastPous with 3 rungs give a list of 7 in that
                // sequence.
                list.AddRange(LastPous.SelectMany(p => p.RungEntities));

                return list;
            }
        }

        #endregion Override Public Properties 
    }
}
