namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Names of <see cref="BasePlcObject"/> properties that listeners compare with.
    /// </summary>
    public enum BasePlcObjectProperties
    {
        Used
    }
}
