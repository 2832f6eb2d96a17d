using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    /// <summary>
    /// Class MultiOperandRangesMetadata.
    /// </summary>
    [Serializable]
    public class MultiOperandRangesMetadata
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [multi fb allowed].
        /// </summary>
        /// <value><c>true</c> if [multi fb allowed]; otherwise, <c>false</c>.</value>
        public bool MultiFbAllowed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [multi operand in mast and free pou range allowed].
        /// </summary>
        /// <value><c>true</c> if [multi operand in mast and free pou range allowed]; otherwise, <c>false</c>.</value>
        public bool MultiOperandInMastAndFreePouRangeAllowed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [multi operand in fast pou range allowed].
        /// </summary>
        /// <value><c>true</c> if [multi operand in fast pou range allowed]; otherwise, <c>false</c>.</value>
        public bool MultiOperandInFastPouRangeAllowed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [multi operand in UDF pou range allowed].
        /// </summary>
        /// <value><c>true</c> if [multi operand in UDF pou range allowed]; otherwise, <c>false</c>.</value>
        public bool MultiOperandInUdfPouRangeAllowed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [multi operand in UDFB pou range allowed].
        /// </summary>
        /// <value><c>true</c> if [multi operand in UDFB pou range allowed]; otherwise, <c>false</c>.</value>
        public bool MultiOperandInUdfbPouRangeAllowed { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Converts the multi operand range flags to an array.
        /// </summary>
        /// <returns>Array of boolean values of the properties.</returns>
        public bool[] ToArray()
        {
            // The order runs from UDFB range down to multi FB, the reverse of the property
            // declarations; callers indexing this array depend on it, so changing the order shifts
            // every position. For example, index 0 is the UDFB flag and index 4 is MultiFbAllowed.
            return new[] { this.MultiOperandInUdfbPouRangeAllowed, this.MultiOperandInUdfPouRangeAllowed,
                            this.MultiOperandInFastPouRangeAllowed, this.MultiOperandInMastAndFreePouRangeAllowed,
                            this.MultiFbAllowed };
        }
        #endregion
    }
}
