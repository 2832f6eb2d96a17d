/*
 * Holds FreePou objects for copy-paste and flattens their rungs, in list order, into the single
 * sequence returned by RungEntities. The sequence is lazy, so it follows later changes to
 * FreePous, and setting FreePous to null makes the getter throw.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class FreePouCopyPaste : ProgramCopyPaste
    {
        public FreePouCopyPaste()
        {
            FreePous = new List<FreePou>();
        }

        #region Public Properties (1) 

        public List<FreePou> FreePous { get; set; }

        #endregion Public Properties 

        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            get { return FreePous.SelectMany(p => p.RungEntities); }
        }

        #endregion Override Public Properties
    }
}
