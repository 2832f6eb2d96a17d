/*
 * Turns a display application's general settings into localized strings for a report. Every value
 * is worked out once in the constructor and stored in settable properties. ToValues then emits
 * them as key/value rows in a fixed order, and adds the password row only when the object was
 * created with showPassword. MultilingualSupport is filled in but not emitted by ToValues.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportDisplayGeneralPropertiesData
    {
        /// <summary>
        /// Set only by the constructor, so whether the password row appears is fixed when the
        /// object is created; the Password property itself is filled either way.
        /// </summary>
        private readonly bool _showPassword;

        public ReportDisplayGeneralPropertiesData(KP_Application displayConfiguration, bool showPassword)
        {
            if (displayConfiguration == null)
            {
                // With a null configuration every property stays null and _showPassword stays
                // false, so ToValues still runs but reports null values and no password row.
                return;
            }

            _showPassword = showPassword;
            DateFormat = EnumLocalizationHelper.GetEnumMemberLocalization(displayConfiguration.DateFormat);
            TimeFormat = EnumLocalizationHelper.GetEnumMemberLocalization(displayConfiguration.TimeFormat);
            PasswordProtectSetup = displayConfiguration.IsSetupAppProtected.ToYesNoValue();
            Password = displayConfiguration.Password.ToString();

            // HomePageIndex is checked against Count before it is used as an index. For example,
            // with three pages an index of 3 gives an empty name instead of throwing.
            if (displayConfiguration.Pages != null &&
                displayConfiguration.Pages.Count > displayConfiguration.HomePageIndex)
            {
                OperatorInterfaceHomePage = displayConfiguration.Pages[(int) displayConfiguration.HomePageIndex].Name;
            }
            else
            {
                OperatorInterfaceHomePage = string.Empty;
            }

            MultilingualSupport = System.Convert.ToBoolean(displayConfiguration.MultilingualSupport).ToYesNoValue();

            // When several actions carry the F1 or F2 event, the last one wins; actions for other
            // events are ignored.
            foreach (KP_Action action in displayConfiguration.Actions)
            {
                switch (action.Event)
                {
                    case EventType.F1_Button:
                        F1Key = action.DoAction.ToString();
                        break;
                    case EventType.F2_Button:
                        F2Key = action.DoAction.ToString();
                        break;
                }
            }

            // A key with no matching action ends up as an empty string rather than null, so each
            // key row always has text.
            if (string.IsNullOrEmpty(F1Key))
            {
                F1Key = string.Empty;
            }

            if (string.IsNullOrEmpty(F2Key))
            {
                F2Key = string.Empty;
            }
        }

        public string MultilingualSupport { get; set; }

        public string DateFormat { get; set; }

        public string TimeFormat { get; set; }
        
        public string PasswordProtectSetup { get; set; }

        public string Password { get; set; }

        public string OperatorInterfaceHomePage { get; set; }

        public string F1Key { get; set; }

        public string F2Key { get; set; }

        public IEnumerable<TableListData> ToValues()
        {
            // Rows are gathered in a HashSet, so a row that the set judges equal to one already
            // added is kept only once.
            HashSet<KeyValueData> values = new HashSet<KeyValueData>();
            values.Add(new KeyValueData(LocalizationResources.FormatDate, DateFormat));
            values.Add(new KeyValueData(LocalizationResources.FormatTime, TimeFormat));
            values.Add(new KeyValueData(LocalizationResources.IsProtectedPassword, PasswordProtectSetup));

            // The password row sits between the protection row and the home page row when shown;
            // otherwise the other rows keep their relative order.
            if (_showPassword)
            {
                values.Add(new KeyValueData(LocalizationResources.lblPassword, Password));
            }

            values.Add(new KeyValueData(LocalizationResources.HomePage, OperatorInterfaceHomePage));
            values.Add(new KeyValueData(LocalizationResources.Display_F1_Button, F1Key));
            values.Add(new KeyValueData(LocalizationResources.Display_F2_Button, F2Key));
            return values.ToArray();
        }
    }
}
