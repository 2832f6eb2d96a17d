/*
 * Turns booleans into report cell text: "X" or blank, or the localized Yes or No word.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report {
    public static class BoolExtension {
        public static string ToXValue(this bool boolean) {
            return boolean ? "X" : string.Empty;
        }

        /// <summary>
        /// The Yes and No words are read from the shared localization resources on each call.
        /// </summary>
        public static string ToYesNoValue(this bool boolean) {
            return boolean
                ? JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.Yes
                : JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.No;
        }
    }
}
