/*
 * Scanned device kinds with implicit values 0 to 2, IoScannerDrive being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum IoScannerDeviceType
    {
        IoScannerDrive,
        IoScannerOther,
        IoScannerBusCoupler,
    }
}
