/*
 * Analog I/O types with fixed codes 0 to 11. NotConfigured is 0, so default(AnalogIoType) means
 * not configured.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum AnalogIoType
    {
        NotConfigured = 0,
        AnalogIoType0To10V = 1,
        AnalogIoType0To10VFast = 2,
        AnalogIoType4To20mA = 3,
        AnalogIoType4To20mAFast = 4,
        AnalogIoTypePT100 = 5,
        AnalogIoTypePT1000 = 6,
        AnalogIoTypeNI100 = 7,
        AnalogIoTypeNI1000 = 8,

        /// <summary>
        /// The thermocouple types continue the sequence at 9 to 11.
        /// </summary>
        AnalogIoTypeThermocoupleK = 9,
        AnalogIoTypeThermocoupleJ = 10,
        AnalogIoTypeThermocoupleT = 11
    }
}
