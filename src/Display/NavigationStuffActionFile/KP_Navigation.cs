/*
 * Holds a navigation action, made of a destination page Name, a history mode and a list of
 * parameter data objects. Temporary-variable id updates and position resets are passed on to each
 * parameter.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class KP_Navigation : KP_Base, IAction, IDataObject
    {
        /// <summary>
        /// Destination page name. On export the navigation serializer turns it into a page index,
        /// and on import it fills it back in from the list of imported page names.
        /// </summary>
        public string Name { get; set; }

        public NavigationHistoryType History { get; set; }

        public ObservableCollection<IDataObject> Parameters { get; set; }

        public KP_Navigation()
        {
            Parameters = new ObservableCollection<IDataObject>();
        }

        public void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            foreach (IDataObject parameter in Parameters)
            {
                parameter.UpdateTemporaryVariableId(tempVarIds);
            }
        }

        public override void ResetPositionWithoutEvent()
        {
            foreach (IDataObject parameter in Parameters)
            {
                parameter.ResetPositionWithoutEvent();
            }

            // Each parameter is reset before the base resets this action's own position.
            base.ResetPositionWithoutEvent();
        }

        public override string ToString()
        {
            // The localized navigation label with WithColon applied, followed by the destination
            // Name.
            return string.Format("{0}{1}", StringExtensions.WithColon(LocalizationResources.ActionTypeNavigation), Name);
        }
    }
}
