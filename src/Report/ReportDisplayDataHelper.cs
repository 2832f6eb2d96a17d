/*
 * Scans a display page's actions for the first one bound to the given event that runs a function,
 * and reports whether that function edits a value. The bar graph page reports use it with the R1
 * and R2 button events to set write access.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// Centralized method for display data report 
    /// </summary>
    internal static class ReportDisplayDataHelper
    {
        /// <summary>
        /// Return if the page has a incrementor variable
        /// </summary>
        public static bool IsPageContainVariableSelector(KP_Page kpPage, EventType eventType)
        {
            if (kpPage == null)
            {
                throw new System.ArgumentNullException("kpPage");
            }

            foreach (KP_Action kpAction in kpPage.Actions)
            {
                if (kpAction.Event == eventType)
                {
                    var kpFunction = kpAction.DoAction as KP_Function;
                    if (kpFunction != null)
                    {
                        // The first action with a matching event and a KP_Function decides the
                        // result. Later actions for the same event are not examined, even when
                        // this function is not EDIT_VALUE.
                        return (kpFunction.FunctionId == FunctionType.EDIT_VALUE);
                    }
                }
            }

            // Also reached when the page has no actions, or when no matching action runs a
            // function.
            return false;
        }
    }
}
