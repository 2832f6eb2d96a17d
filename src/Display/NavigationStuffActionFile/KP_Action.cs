/*
 * Models a display action that links an event type to a target action, whose parameters it exposes
 * read-only and keeps out of data-contract serialization. Resetting positions goes through the
 * parameters first, then the target, then the action itself.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

// ReSharper disable CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile

{
    public class KP_Action : KP_Base
    {
        public KP_Action()
        {

        }

        /// <summary>
        /// Action event type
        /// </summary>
        public EventType Event { get; set; }

        /// <summary>
        /// Do action
        /// </summary>
        public IAction DoAction { get; set; }

        /// <summary>
        /// Action parameters
        /// </summary>
        [IgnoreDataMember]
        public ObservableCollection<IDataObject> Parameters
        {
            // With no target there are no parameters, so this gives null rather than an empty
            // collection.
            get { return DoAction != null ? DoAction.Parameters : null; }
        }

        /// <summary>
        /// Resets all positions of this object
        /// </summary>
        public override void ResetPositionWithoutEvent()
        {
            // This check is needed because Parameters is null without a target.
            if (DoAction != null)
            {
                foreach (IDataObject parameter in Parameters)
                {
                    parameter.ResetPositionWithoutEvent();
                }

                DoAction.ResetPositionWithoutEvent();
            }
            base.ResetPositionWithoutEvent();
        }
    }
}
