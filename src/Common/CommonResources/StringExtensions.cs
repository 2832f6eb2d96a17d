using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{
    /// <summary>
    /// Small text helpers used to lay out localized labels in reports and display descriptions.
    /// </summary>
    public static class StringExtensions
    {
        private const string Colon = ":";
        private const string ColonSeparator = ": ";

        /// <summary>
        /// Turns a label into a key followed by a colon and a space, ready to be followed by its
        /// value: "Address" gives "Address: ". A label that already ends with a colon only gets the
        /// space, so the colon is never doubled. Null, empty or blank labels give an empty string,
        /// so continuation rows with no key stay blank.
        /// </summary>
        public static string WithColon(this string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return string.Empty;
            }

            string label = s.TrimEnd();
            return label.EndsWith(Colon, StringComparison.Ordinal)
                ? label + " "
                : label + ColonSeparator;
        }

        /// <summary>
        /// Puts a text between parentheses: "SR3" gives "(SR3)". Null or empty text gives an empty
        /// string rather than "()", so an absent detail adds nothing.
        /// </summary>
        public static string InsideParenthesis(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            return "(" + s + ")";
        }
    }
}
