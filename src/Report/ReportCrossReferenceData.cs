/*
 * Represents one row of a cross-reference report table. Value equality and the hash are built from
 * the displayed address, object and rung, the code and the index, so rows can be compared or
 * deduplicated in hash-based collections.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportCrossReferenceData: TableListData, IEquatable<ReportCrossReferenceData>
    {
        public String DisplayedAddress { get; set; }
        public String Address { get; set; }
        public String Object { get; set; }
        public String DisplayedObject { get; set; }
        public String Rung { get; set; }
        public String DisplayedRung{ get; set; }
        public String Code { get; set; }
        public int Index { get; set; }

        #region Equality Members

        /// <summary>
        /// Address, Object and Rung are left out of the comparison, so two rows that differ only in
        /// those raw values are equal. Strings are compared ordinally and null equals null.
        /// </summary>
        public bool Equals(ReportCrossReferenceData other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(DisplayedAddress, other.DisplayedAddress) && string.Equals(DisplayedObject, other.DisplayedObject) && string.Equals(DisplayedRung, other.DisplayedRung) && string.Equals(Code, other.Code) && Index == other.Index;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact runtime-type match is required, so an instance of a derived type is never
            // equal to a base instance.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((ReportCrossReferenceData) obj);
        }

        /// <summary>
        /// Hashes the same five members that Equals compares, so equal rows share a hash. A null
        /// string contributes 0, and unchecked lets the multiply by 397 wrap on overflow instead of
        /// throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (DisplayedAddress != null ? DisplayedAddress.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DisplayedObject != null ? DisplayedObject.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DisplayedRung != null ? DisplayedRung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Code != null ? Code.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Index.GetHashCode();
                return hashCode;
            }
        }


        #endregion
    }
}
