/*
 * Available is 0, and each nonzero code from 1 to 3 names one reason the PTO is unavailable.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// enum for PTO Availability
    /// </summary>
    public enum PtoAvailability
    {
        Available = 0x00,
        UnavailableCwCcw = 0x01,
        UnavailableHsc1IsFrequencyMeter = 0x02,
        UnavailableHsc3IsConfigured = 0x03
    }
}
