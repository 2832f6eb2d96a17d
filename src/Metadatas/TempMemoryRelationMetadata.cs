using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    /// <summary>
    /// Store the metadata used in the TempMemoryToken Dictionary
    /// </summary>
    [Serializable]
    public class TempMemoryRelationMetadata
    {
        #region Constructor and Init

        /// <summary>
        /// Initializes a new instance of the <see cref="TempMemoryRelationMetadata"/> class.
        /// </summary>
        public TempMemoryRelationMetadata()
        {
            // Starts empty rather than null so callers can add addresses without a check.
            this.TempMemoryAddress = new List<string>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the addresses of the temporary memory operands
        /// </summary>
        /// <value>The addresses.</value>
        public List<string> TempMemoryAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the section number.
        /// </summary>
        /// <value>The section number.</value>
        public int SectionNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the rung.
        /// </summary>
        /// <value>The index of the rung.</value>
        public int RungIndex
        {
            get;
            set;
        }
        #endregion
    }
}
