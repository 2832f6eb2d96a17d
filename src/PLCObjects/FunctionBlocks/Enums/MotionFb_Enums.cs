using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    #region MotionStepType
    /// <summary>
    /// Enumeration of motion step type
    /// </summary>
    public enum MotionStepTypeEnum
    {
        /// <summary>
        /// Explicit codes are not in declaration order, so sorting or iterating by value differs
        /// from the listed order. None stays 0 and is the default.
        /// </summary>
        [StringEnumValue("MotionStepType_None")]
        None = 0,
        [StringEnumValue("MotionStepType_MoveVelocity")]
        MoveVelocity = 0x45,
        [StringEnumValue("MotionStepType_MoveAbsolute")]
        MoveAbsolute = 0x41,
        [StringEnumValue("MotionStepType_MoveRelative")]
        MoveRelative = 0x42,
        [StringEnumValue("MotionStepType_Halt")]
        Halt = 0x43,
        [StringEnumValue("MotionStepType_SetPosition")]
        SetPosition = 0x44
    }
    #endregion

    /// <summary>
    /// Enumeration of execution condition of motion step
    /// </summary>
    public enum MotionStepNextEnum
    {
        /// <summary>
        /// Motion step finished when the previous step execution is finished.
        /// </summary>
        [StringEnumValue("MotionStepNext_Done")]
        Done = 0x01,
        /// <summary>
        /// Motion step started when the previous step has reached its target velocity.
        /// </summary>
        [StringEnumValue("MotionStepNext_BlendingPrevious")]
        BlendingPrevious = 0x03,
        /// <summary>
        /// Motion step started on input event.
        /// </summary>
        [StringEnumValue("MotionStepNext_ProbeInputEvent")]
        ProbeInputEvent = 0x0A,
        /// <summary>
        /// Motion step started on input transition.
        /// </summary>
        [StringEnumValue("MotionStepNext_SwEvent")]
        SwEvent = 0x0C,
        /// <summary>
        /// Motion step started after a delay.
        /// </summary>
        [StringEnumValue("MotionStepNext_Delay")]
        Delay = 0x0D,
    }
}
