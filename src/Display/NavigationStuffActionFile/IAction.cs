/*
 * Action contract: an IDataObject that also owns a change-notifying collection of parameter data
 * objects. XmlInclude registers KP_Navigation and KP_Function for XmlSerializer.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    [XmlInclude(typeof(KP_Navigation))]
    [XmlInclude(typeof(KP_Function))]
    public interface IAction : IDataObject
    {
        ObservableCollection<IDataObject> Parameters { get; set; }
    }
}
