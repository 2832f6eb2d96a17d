namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Typed variant whose reference-type From and To hide the object versions, so implementers
    /// supply both, one explicitly.
    /// </summary>
    public interface IGrafcetElement<TFrom, TTo> : IGrafcetElement
        where TFrom : class
        where TTo : class
    {
        TFrom From { get; }
        TTo To { get; }
    }
}
