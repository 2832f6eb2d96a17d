namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Grid position by row and column; it does not extend IGrafcetElement.
    /// </summary>
    public interface IGrafcetStaticElement
    {
        int Row { get; }
        int Column { get; } 
    }
}
