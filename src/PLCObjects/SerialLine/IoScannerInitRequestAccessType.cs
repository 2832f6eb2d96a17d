/*
 * Initialization request kinds, the four Modbus write function codes, numbered like the matching
 * IoScannerChannelAccessType members so values convert directly.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum IoScannerInitRequestAccessType
    {
        IoScannerInitRequestAccessWriteSingleCoil = 5,
        IoScannerInitRequestAccessWriteSingleRegister = 6,
        IoScannerInitRequestAccessWriteMultipleCoils = 15,
        IoScannerInitRequestAccessWriteMultipleRegisters = 16,
    }
}
