namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System;

    using Program;

    /// <summary>
    /// Specialization of the TableListData type used to Export watch list.
    /// </summary>
    public class ReportAnimationItemData : TableListData
    {
        /// <summary>
        /// Gets a value indicating whether the object is used or not.
        /// </summary>
        public string Used { get; private set; }

        /// <summary>
        /// Gets the associated address.
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Gets the associated symbol.
        /// </summary>
        public string Symbol { get; private set; }

        /// <summary>
        /// Gets the associated comment.
        /// </summary>
        public string Comment { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the object is traced or not.
        /// </summary>
        public string Trace { get; private set; }

        /// <summary>
        /// Report Animation item data from a watchListItem entity
        /// </summary>
        /// <param name="entity">The watch list item to report.</param>
        public ReportAnimationItemData(WatchListItemEntity entity)
        {
            // A null address becomes empty and the address is upper-cased before any lookup, so
            // the used, symbol and comment queries all take the same key.
            this.Address = string.IsNullOrEmpty(entity.Address) ? string.Empty : entity.Address.ToUpperInvariant();
            bool used = SoMachineBasicContext.Instance.PlcObjects.IsAddressUsed(this.Address);
            string symbol = SoMachineBasicContext.Instance.PlcObjects.GetSymbol(this.Address);
            string comment = SoMachineBasicContext.Instance.PlcObjects.GetComment(this.Address);
            this.Used = used ? "X" : string.Empty;
            // Missing symbols and comments become empty strings, so report cells are never null.
            this.Symbol = string.IsNullOrEmpty(symbol) ? string.Empty : symbol;
            this.Comment = string.IsNullOrEmpty(comment) ? string.Empty : comment;
            // The trace flag uses the same "X" or empty-cell convention as the used flag.
            this.Trace = entity.IsTraced ? "X" : string.Empty;
        }
    }
}
