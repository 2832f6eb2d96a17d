/*
 * Holds IL/ladder POUs for copy-paste and exposes all of their rungs as one flat sequence.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class MastIlLadderPouCopyPaste : ProgramCopyPaste
    {
        #region Constructors (1) 

        public MastIlLadderPouCopyPaste()
        {
            Pous = new List<IlLadderPou>();
        }

        #endregion Constructors 

        #region Public Properties (1) 

        public List<IlLadderPou> Pous { get; set; }

        #endregion Public Properties 

        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            // The sequence is lazy and keeps the order of Pous and of each POU's rungs. It is
            // re-evaluated against the current Pous list on each enumeration.
            get { return Pous.SelectMany(p => p.RungEntities); }
        }

        #endregion Override Public Properties 
    }
}
