using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Element with several inputs; its From is an observable collection that hides the
    /// object-typed From.
    /// </summary>
    public interface IGrafcetMultipleInputsElement : IGrafcetElement
    {
        ObservableCollection<IGrafcetElement> From { get; }
    }
}
