using System.Collections.Generic;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// This class is serialized in a copy/paste XML file for watchlist items.
    /// </summary>
    public class WatchListCopyPaste : ProgramCopyPaste
    {
        #region Properties

        /// <summary>
        /// Watch list items are carried only in this list; the base rung passes never touch them.
        /// </summary>
        public List<WatchListEntity> WatchListEntities { get; set; }

        /// <summary>
        /// Watchlist items hold no rung entities, so this is always empty.
        /// </summary>
        public override IEnumerable<RungEntity> RungEntities
        {
            get
            {
                // A new empty list on each call means the sanitize and rename passes over
                // top-level rungs do nothing here.
                return new List<RungEntity>();
            }
        }

        #endregion

        #region Constructor

        public WatchListCopyPaste()
            : base()
        {
            WatchListEntities = new List<WatchListEntity>();
        }

        #endregion
    }
}
