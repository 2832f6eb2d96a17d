/*
 * PTO output modes, with NotConfigured as 0 so that default means unconfigured.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum PtoTypeEnum
    {
        NotConfigured = 0,
        PLS = 1,
        PWM = 2,
        PTO = 3,
        FREQGEN = 4
    }
}
