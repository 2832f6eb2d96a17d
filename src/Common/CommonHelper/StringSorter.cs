/*
 * Splits each string into alternating runs of digits and non-digits and compares the runs pair by
 * pair, stopping at the first difference. When all shared runs match, the string with fewer runs
 * comes first.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.CommonHelper
{
    /// <summary>
    /// Orders strings the way a person reads them: runs of digits compare by their value, so
    /// "%MW2" comes before "%MW10"; the rest compares without case.
    /// </summary>
    public class StringSorter : IComparer<string>
    {
        private static readonly Regex Parts = new Regex(@"\d+|\D+");

        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                // A null sorts before any string, and two nulls compare equal.
                return x == null ? (y == null ? 0 : -1) : 1;
            }
            MatchCollection left = Parts.Matches(x);
            MatchCollection right = Parts.Matches(y);
            for (int i = 0; i < left.Count && i < right.Count; i++)
            {
                string a = left[i].Value;
                string b = right[i].Value;
                int result;
                if (char.IsDigit(a[0]) && char.IsDigit(b[0]))
                {
                    string ta = a.TrimStart('0');
                    string tb = b.TrimStart('0');
                    // Leading zeros are dropped, then the longer run is the larger number: "2"
                    // against "10" gives lengths 1 and 2, so -1, and "007" equals "7".
                    result = ta.Length != tb.Length ? ta.Length.CompareTo(tb.Length) : string.CompareOrdinal(ta, tb);
                }
                else
                {
                    result = string.Compare(a, b, System.StringComparison.OrdinalIgnoreCase);
                }
                if (result != 0)
                {
                    return result;
                }
            }
            return left.Count.CompareTo(right.Count);
        }
    }
}
