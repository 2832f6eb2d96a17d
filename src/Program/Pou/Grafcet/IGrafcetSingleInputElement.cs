namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Element with one input, exposed as a settable From link to another element.
    /// </summary>
    public interface IGrafcetSingleInputElement : IGrafcetElement
    {
        IGrafcetElement From { get; set; }
    }
}
