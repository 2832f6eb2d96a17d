namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Grafcet element with row and column fields interface
    /// </summary>
    /// This interface is used to help with serialization
    /// as the xml is not supporting interface properties
    public interface IGrafcetStaticElement
    {
        /// <summary>
        /// Element's row position on the grid
        /// </summary>
        int Row { get; }
        /// <summary>
        /// Element's column position on the grid
        /// </summary>
        int Column { get;  }
    }
}
