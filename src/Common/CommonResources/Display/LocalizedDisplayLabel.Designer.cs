// Typed accessor of LocalizedDisplayLabel.resx: one property per string of the resx file.
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Display
{
    /// <summary>
    /// Strongly typed access to the system labels of the display templates. A display text stored
    /// as "X#" followed by a key is shown through this resource; the key is the text after "X#".
    /// </summary>
    public class LocalizedDisplayLabel
    {
        /// <summary>
        /// Name under which the compiled LocalizedDisplayLabel.resx is embedded in the assembly.
        /// </summary>
        public const string BaseName = "JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Display.LocalizedDisplayLabel";

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedDisplayLabel()
        {
        }

        /// <summary>
        /// The cached ResourceManager instance used by this class.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager(BaseName, typeof(LocalizedDisplayLabel).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture for all lookups made through the
        /// properties of this class; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Alarm history.
        /// </summary>
        public static string AlarmHistoryPage
        {
            get
            {
                return ResourceManager.GetString("AlarmHistoryPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Alarms.
        /// </summary>
        public static string AlarmMenuPage
        {
            get
            {
                return ResourceManager.GetString("AlarmMenuPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Reset alarms.
        /// </summary>
        public static string AlarmResetPage
        {
            get
            {
                return ResourceManager.GetString("AlarmResetPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Active alarms.
        /// </summary>
        public static string AlarmVizuPage
        {
            get
            {
                return ResourceManager.GetString("AlarmVizuPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Back.
        /// </summary>
        public static string Back
        {
            get
            {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel
        {
            get
            {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string ConfirmationPage
        {
            get
            {
                return ResourceManager.GetString("ConfirmationPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Contrast.
        /// </summary>
        public static string ContrastPage
        {
            get
            {
                return ResourceManager.GetString("ContrastPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Controller information.
        /// </summary>
        public static string CtrlInfosPage
        {
            get
            {
                return ResourceManager.GetString("CtrlInfosPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Controller setup.
        /// </summary>
        public static string CtrlSetupPage
        {
            get
            {
                return ResourceManager.GetString("CtrlSetupPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Controller state.
        /// </summary>
        public static string CtrlStatePage
        {
            get
            {
                return ResourceManager.GetString("CtrlStatePage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Controller status.
        /// </summary>
        public static string CtrlStatusPage
        {
            get
            {
                return ResourceManager.GetString("CtrlStatusPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Date and time.
        /// </summary>
        public static string DateTimePage
        {
            get
            {
                return ResourceManager.GetString("DateTimePage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Display setup.
        /// </summary>
        public static string DisplaySetupPage
        {
            get
            {
                return ResourceManager.GetString("DisplaySetupPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Down.
        /// </summary>
        public static string Down
        {
            get
            {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit.
        /// </summary>
        public static string Edit
        {
            get
            {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit double word (decimal).
        /// </summary>
        public static string EditDWordDecPage
        {
            get
            {
                return ResourceManager.GetString("EditDWordDecPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit double word (hexadecimal).
        /// </summary>
        public static string EditDWordHexPage
        {
            get
            {
                return ResourceManager.GetString("EditDWordHexPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit I/O bit.
        /// </summary>
        public static string EditIOBitPage
        {
            get
            {
                return ResourceManager.GetString("EditIOBitPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit IP address.
        /// </summary>
        public static string EditIPPage
        {
            get
            {
                return ResourceManager.GetString("EditIPPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit memory bit.
        /// </summary>
        public static string EditMemBitPage
        {
            get
            {
                return ResourceManager.GetString("EditMemBitPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit parameter.
        /// </summary>
        public static string EditParamPage
        {
            get
            {
                return ResourceManager.GetString("EditParamPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit string.
        /// </summary>
        public static string EditStrPage
        {
            get
            {
                return ResourceManager.GetString("EditStrPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit word (decimal).
        /// </summary>
        public static string EditWordDecPage
        {
            get
            {
                return ResourceManager.GetString("EditWordDecPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Edit word (hexadecimal).
        /// </summary>
        public static string EditWordHexPage
        {
            get
            {
                return ResourceManager.GetString("EditWordHexPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enter.
        /// </summary>
        public static string Enter
        {
            get
            {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Ethernet.
        /// </summary>
        public static string EthConfPage
        {
            get
            {
                return ResourceManager.GetString("EthConfPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Home.
        /// </summary>
        public static string HomePage
        {
            get
            {
                return ResourceManager.GetString("HomePage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Information.
        /// </summary>
        public static string InfoPage
        {
            get
            {
                return ResourceManager.GetString("InfoPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Language.
        /// </summary>
        public static string LanguagePage
        {
            get
            {
                return ResourceManager.GetString("LanguagePage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Max.
        /// </summary>
        public static string Max
        {
            get
            {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Menu.
        /// </summary>
        public static string Menu
        {
            get
            {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Min.
        /// </summary>
        public static string Min
        {
            get
            {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Monitor.
        /// </summary>
        public static string Monitor
        {
            get
            {
                return ResourceManager.GetString("Monitor", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Monitor setup.
        /// </summary>
        public static string MonitorSetupPage
        {
            get
            {
                return ResourceManager.GetString("MonitorSetupPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Next.
        /// </summary>
        public static string Next
        {
            get
            {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to No.
        /// </summary>
        public static string No
        {
            get
            {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to OFF.
        /// </summary>
        public static string Off
        {
            get
            {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to OK.
        /// </summary>
        public static string Ok
        {
            get
            {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to ON.
        /// </summary>
        public static string On
        {
            get
            {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Previous.
        /// </summary>
        public static string Previous
        {
            get
            {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Password.
        /// </summary>
        public static string PwdPage
        {
            get
            {
                return ResourceManager.GetString("PwdPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Reset.
        /// </summary>
        public static string Reset
        {
            get
            {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Run.
        /// </summary>
        public static string Run
        {
            get
            {
                return ResourceManager.GetString("Run", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to I/O address.
        /// </summary>
        public static string SelectIOAddressPage
        {
            get
            {
                return ResourceManager.GetString("SelectIOAddressPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Memory address.
        /// </summary>
        public static string SelectMemoryAddressPage
        {
            get
            {
                return ResourceManager.GetString("SelectMemoryAddressPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Object type.
        /// </summary>
        public static string SelectObjTypePage
        {
            get
            {
                return ResourceManager.GetString("SelectObjTypePage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Serial line.
        /// </summary>
        public static string SerialConfPage
        {
            get
            {
                return ResourceManager.GetString("SerialConfPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Setup.
        /// </summary>
        public static string Setup
        {
            get
            {
                return ResourceManager.GetString("Setup", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Application setup.
        /// </summary>
        public static string SetupAppPage
        {
            get
            {
                return ResourceManager.GetString("SetupAppPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Standby.
        /// </summary>
        public static string StandByPage
        {
            get
            {
                return ResourceManager.GetString("StandByPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Stop.
        /// </summary>
        public static string Stop
        {
            get
            {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Transfer.
        /// </summary>
        public static string TransfertInfoPage
        {
            get
            {
                return ResourceManager.GetString("TransfertInfoPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Unit.
        /// </summary>
        public static string Unit
        {
            get
            {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Up.
        /// </summary>
        public static string Up
        {
            get
            {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Value.
        /// </summary>
        public static string Value
        {
            get
            {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Yes.
        /// </summary>
        public static string Yes
        {
            get
            {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
