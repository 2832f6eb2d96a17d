namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// The line settings of a modem configuration kept in the project properties and the user
    /// settings.
    /// </summary>
    public class SerialLineConfigurationEntity : BaseSerialLineEntity
    {
    }
}
