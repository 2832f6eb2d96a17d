/*
 * Models a display object with an id, attributes, actions and three optional data-object
 * conditions (IsSelectable, IsVisible, IsEditable). Temporary-variable id updates and position
 * resets are passed down to each of them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class KP_Object : KP_Base
    {
        public int Id { get; set; }

        public ObservableCollection<KP_Attribute> Attributes { get; set; }

        public ObservableCollection<KP_Action> Actions { get; set; }

        /// <summary>
        /// The three conditions may be null, and both methods below check them before use.
        /// </summary>
        public IDataObject IsSelectable { get; set; }

        public IDataObject IsVisible { get; set; }

        public IDataObject IsEditable { get; set; }

        public KP_Object()
        {
            Attributes = new ObservableCollection<KP_Attribute>();
            Actions = new ObservableCollection<KP_Action>();
        }

        /// <summary>
        /// The same dictionary is passed to every action, condition and attribute data object, so
        /// each call sees entries added by the calls before it. Actions without DoAction and
        /// attributes without DataObject are skipped.
        /// </summary>
        internal void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            foreach (var action in Actions.Where(action => null != action.DoAction))
            {
                action.DoAction.UpdateTemporaryVariableId(tempVarIds);
            }

            if(IsSelectable != null)
            {
                IsSelectable.UpdateTemporaryVariableId(tempVarIds);
            }
            if(IsVisible != null)
            {
                IsVisible.UpdateTemporaryVariableId(tempVarIds);
            }
            if(IsEditable != null)
            {
                IsEditable.UpdateTemporaryVariableId(tempVarIds);
            }
            foreach (var attribute in Attributes.Where(attr => null != attr.DataObject))
            {
                attribute.DataObject.UpdateTemporaryVariableId(tempVarIds);
            }
        }
        
        /// <summary>
        /// Attributes, actions and then the non-null conditions are reset before the base resets
        /// this object's own position.
        /// </summary>
        public override void ResetPositionWithoutEvent()
        {
            foreach (var attribute in Attributes)
            {
                attribute.ResetPositionWithoutEvent();
            }

            foreach (var action in Actions)
            {
                action.ResetPositionWithoutEvent();
            }

            if (IsVisible != null)
            {
                IsVisible.ResetPositionWithoutEvent();
            }

            if (IsEditable != null)
            {
                IsEditable.ResetPositionWithoutEvent();
            }

            if (IsSelectable != null)
            {
                IsSelectable.ResetPositionWithoutEvent();
            }

            base.ResetPositionWithoutEvent();
        }
    }
}
