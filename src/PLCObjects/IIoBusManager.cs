/*
 * Read-only bus capacity figures as ints, one for the 24 V supply and one for 5 V.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    public interface IIoBusManager
    {
        int Capacity24V
        {
            get;
        }

        int Capacity5V
        {
            get;
        }
    }
}
