/*
 * Holds user-function POUs for copy-paste and exposes all of their rungs as one flat sequence.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class UserFunctionPouCopyPaste : ProgramCopyPaste
    {
        public UserFunctionPouCopyPaste()
        {
            UserFunctionPous = new List<UserFunctionPou>();
        }

        #region Public Properties (1) 

        public List<UserFunctionPou> UserFunctionPous { get; set; }

        #endregion Public Properties 
      
        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            // The sequence is lazy and keeps list order. If UserFunctionPous is replaced with
            // null, this getter throws.
            get { return UserFunctionPous.SelectMany(p => p.RungEntities); }
        }

        #endregion Override Public Properties 
    }
}
