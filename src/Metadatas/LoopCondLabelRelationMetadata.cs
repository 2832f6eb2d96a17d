using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    /// <summary>
    /// Store the metadata used in the LoopCondLabelToken Dictionary
    /// </summary>
    [Serializable]
    public class LoopCondLabelRelationMetadata
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the metadata type.
        /// </summary>
        /// <value>The metadata type.</value>
        public ProgramElementTypes Type
        {
            // The kind of program element this label relation refers to.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public int Label
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get;
            set;
        }
        #endregion
    }
}
