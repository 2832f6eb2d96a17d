/*
 * Holds PeriodicPou objects for copy-paste and flattens their rungs into one sequence through
 * RungEntities. The sequence is lazy and reads the current PeriodicPous list, in list order, each
 * time it is enumerated.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class PeriodicPouCopyPaste: ProgramCopyPaste
    {
        public PeriodicPouCopyPaste()
        {
            PeriodicPous = new List<PeriodicPou>();
        }
        #region Public Properties (1) 

        public List<PeriodicPou> PeriodicPous { get; set; }

        #endregion Public Properties 

        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            get { return PeriodicPous.SelectMany(p => p.RungEntities); }
        }

        #endregion Override Public Properties 
    }
}
