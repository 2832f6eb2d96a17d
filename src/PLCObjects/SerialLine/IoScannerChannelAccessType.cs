/*
 * Channel access kinds whose values are the Modbus function codes: reads 1 to 4, single writes 5
 * and 6, multiple writes 15 and 16, read/write 23. The gaps are why each value is explicit;
 * casting to a number yields the code sent on the line.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    public enum IoScannerChannelAccessType
    {
        IoScannerChannelAccessReadCoils = 1,
        IoScannerChannelAccessReadDiscreteInputs = 2,
        IoScannerChannelAccessReadHoldingRegisters = 3,
        IoScannerChannelAccessReadInputRegisters = 4,
        IoScannerChannelAccessWriteSingleCoil = 5,
        IoScannerChannelAccessWriteSingleRegister = 6,
        IoScannerChannelAccessWriteMultipleCoils = 15,
        IoScannerChannelAccessWriteMultipleRegisters = 16,
        IoScannerChannelAccessReadWriteMultipleRegisters = 23,
    }
}
