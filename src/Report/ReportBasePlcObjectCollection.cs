/*
 * Base for the report's tables of PLC objects: subclass constructors fill the shared Collection
 * set, and ToValues hands back the rows, keeping only used entries when UsedOnly was set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public abstract class ReportBasePlcObjectCollection : IDisposable
    {
        protected HashSet<ReportBasePlcObject> Collection = new HashSet<ReportBasePlcObject>();


        /// <summary>
        /// Subclasses may set this, but only this class reads it, in ToValues.
        /// </summary>
        protected bool UsedOnly { private get; set; }

      

        protected ReportBasePlcObjectCollection(bool usedOnly)
        {
            UsedOnly = usedOnly;
        }

        public IEnumerable<TableListData> ToValues()
        {
            // ToArray takes a snapshot, so later changes to Collection don't alter the returned
            // sequence.
            return UsedOnly
                ? Collection.Where(item => item._used).ToArray()
                : Collection.ToArray();
        }

        public virtual void Dispose()
        {
            if (Collection != null)
            {
                Collection.Clear();
                Collection = null;
            }
        }

        public int Allocated
        {
            get
            {
                int result = 0;
                // Index of the last allocated entry in enumeration order, plus one; e.g. a last
                // allocated Index of 4 gives 5, and no allocated entry gives 0.
                var last = Collection.LastOrDefault(obj => obj.IsAllocated);
                if (last != null)
                {
                    result = last.Index + 1;
                }
                return result;
            }
        }
    }
}
