/*
 * Serial addressing role, explicitly SlaveAddressing = 0 and MasterAddressing = 1.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum Addressing
    {
        SlaveAddressing = 0,
        MasterAddressing = 1,
    }
}
