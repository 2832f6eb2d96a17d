/*
 * Maps a high speed counter or pulse train output address to the module that holds it: 0 for the
 * CPU, and n + 1 for the extension at position n. Both lookups search the CPU first and then each
 * extension in order. They return 0 when nothing matches, so a CPU address and an unknown address
 * give the same result.
 */
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public static class ModuleIndexHelper
    {
        /// <summary>
        /// When plc is null, the lookup falls back to the current project's PLC taken from the
        /// context singleton. For example, an address owned only by the second extension gives
        /// IndexOf 1, so the result is 2.
        /// </summary>
        public static int GetModuleIndexForAHighSpeedCounterAddress(string address, PLCObjects.PlcEntity plc = null)
        {
            if (plc == null)
                plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;

            if (plc.Cpu.HighSpeedCounters.Any(highSpeedCounter => highSpeedCounter.Address == address))
                return 0;
            foreach (var extension in plc.Extensions)
            {
                if (extension.HighSpeedCounters.Any(highSpeedCounter => highSpeedCounter.Address == address))
                    return plc.Extensions.IndexOf(extension) + 1;
            }
            return 0;
        }

        /// <summary>
        /// Unlike the counter lookup, this one has no context fallback, so the caller must supply a
        /// project.
        /// </summary>
        public static int GetModuleIndexForAPulseTrainOutputAddress(string address, ProjectDescriptor project)
        {
            foreach (var pulseTrainOutput in project.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs)
            {
                if (pulseTrainOutput.Address == address)
                    return 0;
            }
            foreach (var extension in project.HardwareConfiguration.Plc.Extensions)
            {
                foreach (var pulseTrainOutput in extension.PulseTrainOutputs)
                {
                    if (pulseTrainOutput.Address == address)
                        return project.HardwareConfiguration.Plc.Extensions.IndexOf(extension) + 1;
                }
            }
            return 0;
        }
    }
}
