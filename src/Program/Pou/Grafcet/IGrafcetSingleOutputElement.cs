namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Element with one output, exposed as a settable To link to another element.
    /// </summary>
    public interface IGrafcetSingleOutputElement : IGrafcetElement
    {
        IGrafcetElement To { get; set; }
    }
}
