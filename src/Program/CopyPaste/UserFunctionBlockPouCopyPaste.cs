namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is serialized in a copy/paste XML file and represents a copy of a list of UDFBs.
    /// </summary>
    public class UserFunctionBlockPouCopyPaste : ProgramCopyPaste
    {
        #region Properties

        /// <summary>
        /// Defines the user function block list serialized in the clipboard's XML.
        /// </summary>
        public List<Pou.UserFunctionBlock.UserFunctionBlockPou> UserFunctionBlockPous { get; set; }

        /// <summary>
        /// Defines the rung entities of all UDFBs.
        /// </summary>
        public override IEnumerable<Pou.IlLadder.RungEntity> RungEntities
        {
            // Enumerated lazily, so adding or removing UDFBs changes what later passes see. A null
            // UserFunctionBlockPous list throws here.
            get
            {
                return this.UserFunctionBlockPous.SelectMany(p => p.RungEntities);
            }
        }

        #endregion

        #region Constructor

        public UserFunctionBlockPouCopyPaste()
            : base()
        {
            // Starts empty so the RungEntities getter works on a payload that holds no UDFBs.
            this.UserFunctionBlockPous = new List<Pou.UserFunctionBlock.UserFunctionBlockPou>();
        }

        #endregion
    }
}
