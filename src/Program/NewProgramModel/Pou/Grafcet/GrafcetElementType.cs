namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Type element grafcet
    /// </summary>
    public enum GrafcetElementType
    {
        /// <summary>
        /// Grafcet cell
        /// </summary>
        Cell = -1,

        /// <summary>
        /// Grafcet none
        /// </summary>
        None = 0,

        /// <summary>
        /// Grafcet step
        /// </summary>
        Step = 1,

        /// <summary>
        /// Grafcet Transition
        /// </summary>
        Transition = 2,

        /// <summary>
        /// Grafcet And junction
        /// </summary>
        AndJunction = 3,

        /// <summary>
        /// Grafcet And fork
        /// </summary>
        AndFork = 4,

        /// <summary>
        /// Grafcet Or junction
        /// </summary>
        OrJunction = 5,

        /// <summary>
        /// Grafcet Or fork
        /// </summary>
        OrFork = 6
    }
}
