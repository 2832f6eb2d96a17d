/*
 * High-speed counter types. NotConfigured is fixed at 0 and the rest count up implicitly to
 * FrequencyMeter at 14, so inserting or moving a member renumbers every member after it.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum HscTypeEnum
    {
        NotConfigured = 0,
        MainSinglePhaseOneShot,
        MainSinglePhaseModuloLoop,
        SimpleCounter,
        MainDualModuloLoopPulseDir,
        MainDualModuloLoopCwCcw,
        MainDualModuloLoopQuadX1,
        MainDualModuloLoopQuadX2,
        MainDualModuloLoopQuadX4,
        CounterOrDownCounter,
        CwCcw,
        CounterOrDownCounterBiPhasesX1,
        CounterOrDownCounterBiPhasesX2,
        CounterOrDownCounterBiPhasesX4,
        FrequencyMeter
    }
}
