/*
 * Holds a set of EventPou objects for a copy-paste operation and exposes all of their rungs as one
 * flat sequence. RungEntities is a lazy SelectMany, so each enumeration reads the EventPous list
 * as it stands at that moment.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    public class EventPouCopyPaste : ProgramCopyPaste
    {
        public EventPouCopyPaste()
        {
            EventPous = new List<EventPou>();
        }

        #region Public Properties (1) 

        public List<EventPou> EventPous { get; set; }

        #endregion Public Properties 

        #region Override Public Properties (1) 

        public override IEnumerable<RungEntity> RungEntities
        {
            get { return EventPous.SelectMany(p => p.RungEntities); }
        }

        #endregion Override Public Properties 
    }
}
