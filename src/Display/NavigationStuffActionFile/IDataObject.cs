/*
 * Common contract for display data objects. Each has a settable position, a way to remap temporary
 * variable ids from a string-keyed dictionary, and a way to reset its position.
 */
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [System.Xml.Serialization.XmlInclude(typeof(KP_DataObject))]
    [System.Xml.Serialization.XmlInclude(typeof(IAction))]
    public interface IDataObject
    {
        uint Position { get; set; }

        void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds);

        void ResetPositionWithoutEvent();
    }
}
