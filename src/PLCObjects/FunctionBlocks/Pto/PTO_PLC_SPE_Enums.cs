/*
 * Enums shared by PTO function blocks: motion task tables, axis parameter numbers, a bit set of
 * block inputs and PTO axes. PtoMotionTaskTable and PtoAxis both use -1 for None and 0 to 3 for
 * their entries, so an entry's value equals its table or axis index.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// The StringEnumValue strings of Mt0 to Mt3 hold %MT object names, for example "%MT2" for
    /// value 2.
    /// </summary>
    public enum PtoMotionTaskTable
    {
        [StringEnumValue("PtoMotionTaskTableNone")]
        None = -1,
        [StringEnumValue("%MT0")]
        Mt0 = 0,
        [StringEnumValue("%MT1")]
        Mt1 = 1,
        [StringEnumValue("%MT2")]
        Mt2 = 2,
        [StringEnumValue("%MT3")]
        Mt3 = 3,
    }

    /// <summary>
    /// Parameter numbers have gaps: 6 to 8, 12, 14, 16 to 999 and 1001 to 1003 have no member.
    /// </summary>
    public enum PtoParameter
    {
        [StringEnumValue("PtoParameterCommandedPosition")]
        CommandedPosition = 0x01,
        [StringEnumValue("PtoParameterSWLimitPos")]
        SWLimitPos = 0x02,
        [StringEnumValue("PtoParameterSWLimitNeg")]
        SWLimitNeg = 0x03,
        [StringEnumValue("PtoParameterEnableLimitPos")]
        EnableLimitPos = 0x04,
        [StringEnumValue("PtoParameterEnableLimitNeg")]
        EnableLimitNeg = 0x05,
        [StringEnumValue("PtoParameterMaxVelocityAppl")]
        MaxVelocityAppl = 0x09,
        [StringEnumValue("PtoParameterActualVelocity")]
        ActualVelocity = 0x0A,
        [StringEnumValue("PtoParameterCommandedVelocity")]
        CommandedVelocity = 0x0B,
        [StringEnumValue("PtoParameterMaxAccelerationAppl")]
        MaxAccelerationAppl = 0x0D,
        [StringEnumValue("PtoParameterMaxDecelerationAppl")]
        MaxDecelerationAppl = 0x0F,
        /// <summary>
        /// 0x3E8 is 1000, and EnableDirPos and EnableDirNeg follow at 1004 and 1005.
        /// </summary>
        [StringEnumValue("PtoParameterDelay")]
        Delay = 0x3E8,
        [StringEnumValue("PtoParameterEnableDirPos")]
        EnableDirPos = 0x3EC,
        [StringEnumValue("PtoParameterEnableDirNeg")]
        EnableDirNeg = 0x3ED,
    }

 

    /// <summary>
    /// Each input holds one bit, from 1 (EX) to 1024 (PS), so inputs combine with |: EX | EN is 3,
    /// and all eleven together make 2047.
    /// </summary>
    [Flags]
    public enum PtoFunctionBlockInputs
    {
        [StringEnumValue("Execute")]
        EX = 1 << 0,
        [StringEnumValue("Enable")]
        EN = 1 << 1,
        [StringEnumValue("DriveReady")]
        DR = 1 << 2,
        [StringEnumValue("LimP")]
        LP = 1 << 3,
        [StringEnumValue("LimN")]
        LN = 1 << 4,
        [StringEnumValue("ContUpdate")]
        CU = 1 << 5,
        [StringEnumValue("WindowOnly")]
        WO = 1 << 6,
        [StringEnumValue("TriggerLevel")]
        TL = 1 << 7,
        [StringEnumValue("Start")]
        ST = 1 << 8,
        [StringEnumValue("Loop")]
        LO = 1 << 9,
        [StringEnumValue("Pause")]
        PS = 1 << 10,
    }

    public enum PtoAxis
    {
        [StringEnumValue("PtoAxisNone")]
        None = -1,
        [StringEnumValue("%PTO0")]
        PTO0 = 0,
        [StringEnumValue("%PTO1")]
        PTO1 = 1,
        [StringEnumValue("%PTO2")]
        PTO2 = 2,
        [StringEnumValue("%PTO3")]
        PTO3 = 3,
    }
}
