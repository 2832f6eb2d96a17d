/*
 * Every kind of program element, the type of ILadderProgramElement.ElementType, covering contacts,
 * coils, lines, function blocks, motion blocks and structured statements. Values are implicit, so
 * each member's number is its position, and inserting a member shifts every later one. Some
 * members carry a StringEnumValue string alongside their numeric value.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public enum ProgramElementTypes
    {
        /// <summary>
        /// None is 0; the members from here to DeleteVerticalLine run 0 to 54 without attributes.
        /// </summary>
        None,
        NormalContact,
        NegatedContact,
        RisingEdge,
        FallingEdge,
        Coil,
        NegativeCoil,
        SetCoil,
        ResetCoil,
        ConditionCoil,
        Jump,
        JumpCn,
        Return,
        Stop,
        Register,
        Comparison,
        Operation,
        Line,
        Counter,
        StepCounter,
        HighSpeedCounter,
        ShiftBitRegister,
        Drum,
        Timer,
        Message,
        Pulse,
        ModulationPulse,
        FastCounter,
        Not,
        RisingEdgeBlock,
        FallingEdgeBlock,
        Short,
        Open,
        Xor,
        Xorr,
        Xorf,
        Xorn,
        End,
        EndCn,
        CloseBranch,
        OpenBranch,
        FallingPulseBranch,
        RisingPulseBranch,
        VerticalLine,
        AbsolutVerticalLine,
        NormalContactNoBranch,
        NegatedContactNoBranch,
        RisingEdgeNoBranch,
        FallingEdgeNoBranch,
        GrafcetStepActivationCoil,
        GrafcetStepDeactivationCoil,
        Eraser,
        HorizontalLine,
        DeleteHorizontalLine,
        DeleteVerticalLine,

        /// <summary>
        /// Motion block members start at 55; several attribute strings are shorter than the member
        /// name, e.g. McMoveVelocityPto carries "McMoveVelPto".
        /// </summary>
        [StringEnumValue("McMotionTaskPto")]
        McMotionTaskPto,
        [StringEnumValue("McPowerPto")]
        McPowerPto,
        [StringEnumValue("McMoveVelPto")]
        McMoveVelocityPto,
        [StringEnumValue("McMoveRelPto")]
        McMoveRelativePto,
        [StringEnumValue("McMoveAbsPto")]
        McMoveAbsolutePto,
        [StringEnumValue("McHomePto")]
        McHomePto,
        [StringEnumValue("McSetPosPto")]
        McSetPositionPto,
        [StringEnumValue("McStopPto")]
        McStopPto,
        [StringEnumValue("McHaltPto")]
        McHaltPto,
        [StringEnumValue("McReadActVelPto")]
        McReadActualVelocityPto,
        [StringEnumValue("McReadActPosPto")]
        McReadActualPositionPto,
        [StringEnumValue("McReadStsPto")]
        McReadStsPto,
        [StringEnumValue("McReadMotionStatePto")]
        McReadMotionStatePto,
        [StringEnumValue("McReadAxisErrorPto")]
        McReadAxisErrorPto,
        [StringEnumValue("McResetPto")]
        McResetPto,
        [StringEnumValue("McTouchProbePto")]
        McTouchProbePto,
        [StringEnumValue("McAbortTriggerPto")]
        McAbortTriggerPto,
        [StringEnumValue("McReadParPto")]
        McReadParameterPto,
        [StringEnumValue("McWriteParPto")]
        McWriteParameterPto,

        /// <summary>
        /// These five run 74 to 78, and each attribute string matches the member name exactly.
        /// </summary>
        [StringEnumValue("ReadVarBasic")]
        ReadVarBasic,
        [StringEnumValue("WriteVarBasic")]
        WriteVarBasic,
        [StringEnumValue("WriteReadVarBasic")]
        WriteReadVarBasic,
        [StringEnumValue("SendRecvMsgBasic")]
        SendRecvMsgBasic,
        [StringEnumValue("SendRecvSMS")]
        SendRecvSMS,
        /// <summary>
        /// From here on members carry no attribute; FrequencyGenerator is 79 and
        /// InitIndexedUdfbInstance, the last, is 99.
        /// </summary>
        FrequencyGenerator,
        EndT,
        RtcFunctionBlock,
        McPowerAtv,
        McResetAtv,
        McJogAtv,
        McMoveVelAtv,
        McStopAtv,
        McReadStatusAtv,
        McReadMotionStateAtv,
        UserDefineFunctionBlock,
        IndexedFunctionBlock,
        DataLoggingBlock,
        ScheduleBlock,
        If,
        Then,
        Else,
        EndIf,
        For,
        EndFor,
        InitIndexedUdfbInstance
    }
}
