using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Element with several outputs; its To is an observable collection that hides the object-typed
    /// To.
    /// </summary>
    public interface IGrafcetMultipleOutputsElement : IGrafcetElement
    {
        ObservableCollection<IGrafcetElement> To { get; }
    }
}
