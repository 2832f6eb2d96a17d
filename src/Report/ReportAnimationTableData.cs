using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Represent the report data for a table in the report animation table
    /// </summary>
    public class ReportAnimationTableData : TableListData, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the items to display.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public HashSet<ReportAnimationItemData> Items { get; private set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportAnimationTableData"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public ReportAnimationTableData(WatchListEntity entity)
        {
            // A null name becomes an empty title, so the title is never null.
            Title = string.IsNullOrEmpty(entity.Name) ? string.Empty : entity.Name;

            Items = new HashSet<ReportAnimationItemData>();
            foreach (var item in entity.WatchListItemEntities)
            {
                // Only the first item for each address is kept, and later duplicates with the same
                // address are skipped. Each check scans the whole set, so the cost grows with the
                // square of the item count.
                if (Items.All(elt => elt.Address != item.Address))
                {
                    Items.Add(new ReportAnimationItemData(item));
                }
            }
        }

        #endregion Constructor

        #region IDisposable Members

        /// <summary>
        /// Free the memory
        /// </summary>
        public void Dispose()
        {
            // After Dispose, Items is null, and any further use of Items will throw.
            Items.Clear();
            Items = null;
        }

        #endregion IDisposable Members
    }
}
