/*
 * Four counter categories valued 0 (NotConfigured) to 3 (FrequencyMeter).
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum HscViewModelTypeEnum
    {
        NotConfigured,
        MainSinglePhase,
        MainDual,
        FrequencyMeter
    }
}
