/*
 * Finds a PLC's second serial line, which may belong to the CPU or to either cartridge.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Helpers
{
    public static class SerialLineHelper
    {
        #region Public Methods

        /// <summary>
        /// Checks the CPU, then cartridge 1, then cartridge 2, and returns the first configuration
        /// found. Returns null when plc is null or none of them has one.
        /// </summary>
        public static SerialLineEntity GetSL2Entity(PlcEntity plc)
        {
            if (plc != null)
            {
                if (plc.Cpu != null && plc.Cpu.AdditionalSerialLineConfiguration != null)
                {
                    return plc.Cpu.AdditionalSerialLineConfiguration;
                }

                if (plc.Cartridge1 != null && plc.Cartridge1.AdditionalSerialLineConfiguration != null)
                {
                    return plc.Cartridge1.AdditionalSerialLineConfiguration;
                }

                if (plc.Cartridge2 != null && plc.Cartridge2.AdditionalSerialLineConfiguration != null)
                {
                    return plc.Cartridge2.AdditionalSerialLineConfiguration;
                }
            }

            return null;
        }

        #endregion
    }
}
