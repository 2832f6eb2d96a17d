/*
 * PTO error identifiers, each tagged with a StringEnumValue key and a fixed hexadecimal code.
 * NoError is 0, and the other codes fall into four contiguous decimal blocks: 1000 to 1007, 1100
 * to 1103, 2000 to 2009 and 3000 to 3011. Every code is set explicitly, so reordering members
 * changes no value.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    public enum ErrorId
    {
        /// <summary>
        /// 0 is the enum's default, so an unset ErrorId reads as NoError.
        /// </summary>
        [StringEnumValue("PtoErrorIdNoError")]
        NoError = 0x00,
        /// <summary>
        /// 0x3E8 is 1000, and this block runs to OutputProtection at 0x3EF, which is 1007.
        /// </summary>
        [StringEnumValue("PtoErrorIdInternalError")]
        InternalError = 0x3E8,
        [StringEnumValue("PtoErrorIdDisabledAxis")]
        DisabledAxis = 0x3E9,
        [StringEnumValue("PtoErrorIdHwPositionLimitP")]
        HwPositionLimitP = 0x3EA,
        [StringEnumValue("PtoErrorIdHwPositionLimitN")]
        HwPositionLimitN = 0x3EB,
        [StringEnumValue("PtoErrorIdSwPositionLimitP")]
        SwPositionLimitP = 0x3EC,
        [StringEnumValue("PtoErrorIdSwPositionLimitN")]
        SwPositionLimitN = 0x3ED,
        [StringEnumValue("PtoErrorIdApplicationStopped")]
        ApplicationStopped = 0x3EE,
        [StringEnumValue("PtoErrorIdOutputProtection")]
        OutputProtection = 0x3EF,
        /// <summary>
        /// 0x44C is 1100; the four members whose names start with Warning form this block and no
        /// other.
        /// </summary>
        [StringEnumValue("PtoErrorIdWarningVelocityValue")]
        WarningVelocityValue = 0x44C,
        [StringEnumValue("PtoErrorIdWarningAccelerationValue")]
        WarningAccelerationValue = 0x44D,
        [StringEnumValue("PtoErrorIdWarningDecelerationValue")]
        WarningDecelerationValue = 0x44E,
        [StringEnumValue("PtoErrorIdWarningJerkValue")]
        WarningJerkValue = 0x44F,
        /// <summary>
        /// 0x7D0 is 2000, and this block ends at InvalidTransitionMotionTask, 0x7D9 or 2009.
        /// </summary>
        [StringEnumValue("PtoErrorIdErrorStopActive")]
        ErrorStopActive = 0x7D0,
        [StringEnumValue("PtoErrorIdStoppingActive")]
        StoppingActive = 0x7D1,
        [StringEnumValue("PtoErrorIdInvalidTransition")]
        InvalidTransition = 0x7D2,
        /// <summary>
        /// 0x7D3 is 2003, so a logged code of 2003 maps to this member.
        /// </summary>
        [StringEnumValue("PtoErrorIdInvalidSetPosition")]
        InvalidSetPosition = 0x7D3,
        [StringEnumValue("PtoErrorIdHomingError")]
        HomingError = 0x7D4,
        [StringEnumValue("PtoErrorIdInvalidProbeConf")]
        InvalidProbeConf = 0x7D5,
        [StringEnumValue("PtoErrorIdInvalidHomingConf")]
        InvalidHomingConf = 0x7D6,
        [StringEnumValue("PtoErrorIdInvalidAbsolute")]
        InvalidAbsolute = 0x7D7,
        [StringEnumValue("PtoErrorIdMotionQueueFull")]
        MotionQueueFull = 0x7D8,
        [StringEnumValue("PtoErrorIdInvalidTransitionMotionTask")]
        InvalidTransitionMotionTask = 0x7D9,
        /// <summary>
        /// 0xBB8 is 3000, and this block runs through twelve codes to InvalidStepMotionTask, 0xBC3
        /// or 3011.
        /// </summary>
        [StringEnumValue("PtoErrorIdInvalidAxis")]
        InvalidAxis = 0xBB8,
        [StringEnumValue("PtoErrorIdInvalidPositionValue")]
        InvalidPositionValue = 0xBB9,
        [StringEnumValue("PtoErrorIdInvalidVelocityValue")]
        InvalidVelocityValue = 0xBBA,
        [StringEnumValue("PtoErrorIdInvalidAccelerationValue")]
        InvalidAccelerationValue = 0xBBB,
        [StringEnumValue("PtoErrorIdInvalidDecelerationValue")]
        InvalidDecelerationValue = 0xBBC,
        [StringEnumValue("PtoErrorIdInvalidBufferModeValue")]
        InvalidBufferModeValue = 0xBBD,
        [StringEnumValue("PtoErrorIdInvalidDirectionValue")]
        InvalidDirectionValue = 0xBBE,
        [StringEnumValue("PtoErrorIdInvalidHomeMode")]
        InvalidHomeMode = 0xBBF,
        [StringEnumValue("PtoErrorIdInvalidParameter")]
        InvalidParameter = 0xBC0,
        [StringEnumValue("PtoErrorIdInvalidParameterValue")]
        InvalidParameterValue = 0xBC1,
        [StringEnumValue("PtoErrorIdReadOnlyParameter")]
        ReadOnlyParameter = 0xBC2,
        [StringEnumValue("PtoErrorIdInvalidStepMotionTask")]
        InvalidStepMotionTask = 0xBC3,
    }
}
