/*
 * Fills a project descriptor with a small sample: eight digital inputs and four digital outputs on
 * the CPU, four memory words and one timer. Each object gets its index and the address built from
 * it. Fill has the shape of the fill callback that Host.LoadProject takes.
 */
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Example
{
    /// <summary>
    /// A small project: a CPU with eight digital inputs and four digital outputs, four memory
    /// words and a timer.
    /// </summary>
    public static class SampleProject
    {
        public static void Fill(ProjectDescriptor project)
        {
            var cpu = project.HardwareConfiguration.Plc.Cpu;
            // The CPU's input and output lists are emptied first, so a second fill does not add a
            // second set.
            cpu.DigitalInputs.Clear();
            cpu.DigitalOutputs.Clear();
            for (int i = 0; i < 8; i++)
            {
                // Index i gets address %I0.i, so the inputs run from %I0.0 to %I0.7.
                cpu.DigitalInputs.Add(new DiscretInput { Index = i, Address = "%I0." + i });
            }
            for (int i = 0; i < 4; i++)
            {
                cpu.DigitalOutputs.Add(new DiscretOutput { Index = i, Address = "%Q0." + i });
            }
            for (int i = 0; i < 4; i++)
            {
                project.SoftwareConfiguration.MemoryWords.Add(new MemoryWord { Index = i, Address = "%MW" + i });
            }
            project.SoftwareConfiguration.Timers.Add(new TimerTM { Index = 0, Address = "%TM0" });
        }
    }
}
