/*
 * Holds loose rungs for copy-paste. RungEntities returns the Rungs list itself rather than a copy,
 * so later changes to Rungs show through to anyone still holding the returned sequence.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class RungCopyPaste : ProgramCopyPaste
    {
        public RungCopyPaste()
        {
            Rungs = new List<RungEntity>();
        }

        #region Public Properties (1) 

        public List<RungEntity> Rungs { get; set; }

        #endregion Public Properties 
        
        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            get { return Rungs; }
        }

        #endregion Override Public Properties 
    }
}
