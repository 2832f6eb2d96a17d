/*
 * Input flags from Set = 0x01 to Pause = 0x400, each a single bit that combines by OR. Each
 * carries a short label through StringEnumValue, e.g. Enable is labelled IN and Reset is labelled
 * R. Read and Write are multi-bit codes.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using System;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

    [Serializable]
    [Flags]
    public enum FunctionBlockInputs
    {
        [StringEnumValue("S")]
        Set            = 0x01,

        [StringEnumValue("IN")]
        Enable         = 0x02,

        [StringEnumValue("Cd")]
        CountDown      = 0x04,

        [StringEnumValue("I")]
        StoreInRegister = 0x08,

        [StringEnumValue("U")]
        DrumStep       = 0x10,

        [StringEnumValue("CU")]
        CountUp        = 0x20,

        [StringEnumValue("O")]
        LoadOfRegister  = 0x40,

        [StringEnumValue("R")]
        Reset          = 0x80,

        [StringEnumValue("ST")]
        Start          = 0x100,
        
        [StringEnumValue("L")]
        Loop          = 0x200, 
        
        [StringEnumValue("P")]
        Pause          = 0x400,

        /// <summary>
        /// Read is 0x420 and Write is 0x440. Each holds the Pause bit 0x400 plus, respectively, the
        /// CountUp bit 0x20 or the LoadOfRegister bit 0x40.
        /// </summary>
        [StringEnumValue("RD")]
        Read          = 0x420,

        [StringEnumValue("WR")]
        Write          = 0x440
    }
}
