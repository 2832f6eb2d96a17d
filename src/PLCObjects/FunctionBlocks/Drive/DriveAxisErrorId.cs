/*
 * Gives names to numeric drive axis error codes, with 0 meaning no error, and attaches a string
 * key to each member through Common.CommonCore.StringEnumValueAttribute. All values are set
 * explicitly and are sparse, rising from 0 to 202 with gaps, so a raw code converts to a named
 * member only when that number appears below. Whatever reads the attribute can map a member to its
 * key, and the code itself can map a raw number to a member by casting.
 */
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    /// <summary>
    /// The underlying type is int by default. Because every value is written out, reordering,
    /// adding or removing a member never changes another member's number. The values rise strictly
    /// from top to bottom, so no two members share a number. default(DriveAxisErrorId) is 0, which
    /// is NoError, so an unset field reads as no error. Casting an unlisted number, for example
    /// (DriveAxisErrorId)36, still succeeds without an exception, but Enum.IsDefined returns false
    /// for it and ToString returns "36" instead of a name.
    /// </summary>
    public enum DriveAxisErrorId
    {
        /// <summary>
        /// No error present.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdNoError")]
        NoError = 0,
        /// <summary>
        /// From CalibrationError through BrakeControl, every value from 1 to 35 has a member. Any
        /// raw code in 0–35 therefore lands on a named member, for example (DriveAxisErrorId)9
        /// gives Overcurrent.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdCalibrationError")]
        CalibrationError = 1,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEEPROMControl")]
        EEPROMControl = 2,
        /// <summary>
        /// IncorrectConfiguration (3), InvalidConfiguration (4) and, much further down,
        /// EmptyConfiguration (196) are three separate codes. Code that checks for a configuration
        /// problem has to compare against each of them, because they do not form one range.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdIncorrectConfiguration")]
        IncorrectConfiguration = 3,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInvalidConfiguration")]
        InvalidConfiguration = 4,
        /// <summary>
        /// The communication interruption codes are spread across the table: ModbusComInterruption
        /// 5, FieldbusComInterrupt 7, CANopenComInterrupt 34, PCComInterruption 42,
        /// HMIComInterruption 45 and EthComInterrupt 150. A range test cannot pick them out as a
        /// group.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdModbusComInterruption")]
        ModbusComInterruption = 5,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalLinkError")]
        InternalLinkError = 6,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdFieldbusComInterrupt")]
        FieldbusComInterrupt = 7,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdExternalError")]
        ExternalError = 8,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdOvercurrent")]
        Overcurrent = 9,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPrechargeCapacitor")]
        PrechargeCapacitor = 10,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorEncoderFeedbackLoss")]
        EncoderFeedbackLoss = 11,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorLoadSlipping")]
        LoadSlipping = 12,
        /// <summary>
        /// Input AI2 lost.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI2Loss")]
        AI2Loss = 13,
        /// <summary>
        /// PTC1 probe error.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPTC1Probe")]
        PTC1Probe = 14,
        /// <summary>
        /// Input block overheating.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInputOverheating")]
        InputOverheating = 15,
        /// <summary>
        /// Speed drive overheating.
        /// Exceeding of the speed drive temperature
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDriveOverheating")]
        DriveOverheating = 16,
        /// <summary>
        /// MotorOverload through MotorOverspeed take 17–24 within the unbroken run. Only some
        /// members above carry a summary, so for these the member name and the attached string are
        /// the only description this table gives.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorOverload")]
        MotorOverload = 17,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDCBusOvervoltage")]
        DCBusOvervoltage = 18,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdSupplyMainsOvervoltage")]
        SupplyMainsOvervoltage = 19,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdSingleOutputPhaseLoss")]
        SingleOutputPhaseLoss = 20,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInputPhaseLoss")]
        InputPhaseLoss = 21,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdSupplyMainsUnderV")]
        SupplyMainsUnderV = 22,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorShortCircuit")]
        MotorShortCircuit = 23,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorOverspeed")]
        MotorOverspeed = 24,
        /// <summary>
        /// Tuning error.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAutotuningError")]
        AutotuningError = 25,
        /// <summary>
        /// The number in an InternalError name is not its value. InternalError1 is 26 and
        /// InternalError2 is 27 here, while InternalError0 is 144 and InternalError6 is 68 further
        /// down. Always map raw codes by the assigned number, never by parsing the suffix out of
        /// the name.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError1")]
        InternalError1 = 26,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError2")]
        InternalError2 = 27,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError3")]
        InternalError3 = 28,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError4")]
        InternalError4 = 29,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEEPROMPower")]
        EEPROMPower = 30,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdImpedantShortCircuit")]
        ImpedantShortCircuit = 31,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdGroundShortCircuit")]
        GroundShortCircuit = 32,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdOutputPhaseLoss")]
        OutputPhaseLoss = 33,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdCANopenComInterrupt")]
        CANopenComInterrupt = 34,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdBrakeControl")]
        BrakeControl = 35,
        /// <summary>
        /// Value 36 has no member, so a reported 36 stays unnamed when cast. The list resumes at 37
        /// with InternalError7.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError7")]
        InternalError7 = 37,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdFieldbusError")]
        FieldbusError = 38,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdApplicationFault")]
        ApplicationFault = 39,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError8")]
        InternalError8 = 40,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdBrakeFeedback")]
        BrakeFeedback = 41,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPCComInterruption")]
        PCComInterruption = 42,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEncoderCoupling")]
        EncoderCoupling = 43,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdTorqueLimitationError")]
        TorqueLimitationError = 44,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdHMIComInterruption")]
        HMIComInterruption = 45,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPowerRemoval")]
        PowerRemoval = 46,
        /// <summary>
        /// The PTC-related codes are PTC1Probe 14, PTC2Probe 47, PTC2Overheat 48, LI6eqPTCprobe 49
        /// and PTCFault 50. Apart from 14, they sit together in 47–50.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPTC2Probe")]
        PTC2Probe = 47,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPTC2Overheat")]
        PTC2Overheat = 48,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdLI6eqPTCprobe")]
        LI6eqPTCprobe = 49,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPTCFault")]
        PTCFault = 50,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError9")]
        InternalError9 = 51,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError10")]
        InternalError10 = 52,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError11")]
        InternalError11 = 53,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdIGBTOverheating")]
        IGBTOverheating = 54,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdIGBTShortCircuit")]
        IGBTShortCircuit = 55,
        /// <summary>
        /// MotorShortCircuit2 (56) is a separate member from MotorShortCircuit (23). Both exist,
        /// and a check for a motor short circuit needs to test both values.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorShortCircuit2")]
        MotorShortCircuit2 = 56,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdTorquetimeout")]
        Torquetimeout = 57,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdOutputContactorStuck")]
        OutputContactorStuck = 58,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdOutputContactorOpened")]
        OutputContactorOpened = 59,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError12")]
        InternalError12 = 60,
        /// <summary>
        /// AI2input (61) is one of four AI2 codes, alongside AI2Loss 13, AI2DetectedError 110 and
        /// AI2ThermalSensorError 111. Each has its own value and its own string.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI2input")]
        AI2input = 61,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEncoder")]
        Encoder = 62,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdThyrSoftCharge")]
        ThyrSoftCharge = 63,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInputContactor")]
        InputContactor = 64,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDBUnitShortCircuit")]
        DBUnitShortCircuit = 65,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDiff_I_Fault")]
        Diff_I_Fault = 66,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdIGBTdesaturation")]
        IGBTdesaturation = 67,
        /// <summary>
        /// InternalError6 takes 68, which lies between IGBTdesaturation 67 and InternalError14 69.
        /// This again shows that the suffix says nothing about position.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError6")]
        InternalError6 = 68,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError14")]
        InternalError14 = 69,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdBrakingResistorOverload")]
        BrakingResistorOverload = 70,
        /// <summary>
        /// AI3Loss 71 and AI4Loss 72 follow the same pattern as the AI2 codes. Their detected and
        /// thermal sensor counterparts come later, at 112–113 and 120–121.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI3Loss")]
        AI3Loss = 71,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI4Loss")]
        AI4Loss = 72,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdBoardsCompatibility")]
        BoardsCompatibility = 73,
        /// <summary>
        /// Values 74 and 75 have no member, so DynamicLoadError jumps from BoardsCompatibility 73
        /// to 76.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDynamicLoadError")]
        DynamicLoadError = 76,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdConfTransferError")]
        ConfTransferError = 77,
        /// <summary>
        /// Value 78 has no member. AI5Loss is 79, while its detected and thermal sensor codes are
        /// 122 and 123.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI5Loss")]
        AI5Loss = 79,
        /// <summary>
        /// No member takes any value from 80 through 98, so each code in that span casts to an
        /// unnamed value. ChannelSwitchError starts a short run of 99–101.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdChannelSwitchError")]
        ChannelSwitchError = 99,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdProcessUnderload")]
        ProcessUnderload = 100,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdProcessOverload")]
        ProcessOverload = 101,
        /// <summary>
        /// Values 102–104 are skipped. AngleError resumes at 105 and begins an unbroken run up to
        /// 117.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAngleError")]
        AngleError = 105,
        /// <summary>
        /// AI1Error (106) is distinct from AI1ThermalDetectedError 187 and AI1ThermalSensorError
        /// 188. AI1 has no Loss member, unlike AI2 through AI5.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI1Error")]
        AI1Error = 106,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdSafetyFunctionError")]
        SafetyFunctionError = 107,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdFBfault")]
        FBfault = 108,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdFBstopflt")]
        FBstopflt = 109,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI2DetectedError")]
        AI2DetectedError = 110,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI2ThermalSensorError")]
        AI2ThermalSensorError = 111,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI3DetectedError")]
        AI3DetectedError = 112,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI3ThermalSensorError")]
        AI3ThermalSensorError = 113,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPumpCycleStartError")]
        PumpCycleStartError = 114,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdOutPressureLow")]
        OutPressureLow = 115,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdHighFlowError")]
        HighFlowError = 116,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInletPressureError")]
        InletPressureError = 117,
        /// <summary>
        /// Value 118 has no member, so PumpLowFlowError follows InletPressureError 117 at 119. From
        /// there the run is unbroken through 132.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPumpLowFlowError")]
        PumpLowFlowError = 119,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI4DetectedError")]
        AI4DetectedError = 120,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI4ThermalSensorError")]
        AI4ThermalSensorError = 121,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI5DetectedError")]
        AI5DetectedError = 122,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI5ThermalSensorError")]
        AI5ThermalSensorError = 123,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAntiJamError")]
        AntiJamError = 124,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdOutPressureHigh")]
        OutPressureHigh = 125,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDryRunError")]
        DryRunError = 126,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPIDFeedbackError")]
        PIDFeedbackError = 127,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdProgramLoadingError")]
        ProgramLoadingError = 128,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdProgramRunningError")]
        ProgramRunningError = 129,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdLeadPumpError")]
        LeadPumpError = 130,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdLowLevelError")]
        LowLevelError = 131,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdHighLevelError")]
        HighLevelError = 132,
        /// <summary>
        /// Nothing takes values 133–141. The list picks up at 142, and InternalError16,
        /// InternalError17 and InternalError0 fill 142–144.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError16")]
        InternalError16 = 142,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError17")]
        InternalError17 = 143,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError0")]
        InternalError0 = 144,
        /// <summary>
        /// Value 145 is skipped, so InternalError13 sits at 146.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError13")]
        InternalError13 = 146,
        /// <summary>
        /// Value 147 is skipped. From MotorStallError at 148, every value through 177 has a member.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorStallError")]
        MotorStallError = 148,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError21")]
        InternalError21 = 149,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEthComInterrupt")]
        EthComInterrupt = 150,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError15")]
        InternalError15 = 151,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdFirmwareUpdateError")]
        FirmwareUpdateError = 152,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError22")]
        InternalError22 = 153,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError25")]
        InternalError25 = 154,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError20")]
        InternalError20 = 155,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError19")]
        InternalError19 = 156,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError27")]
        InternalError27 = 157,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError23")]
        InternalError23 = 158,
        /// <summary>
        /// The AFE codes are not grouped: 159, 160, 174, 179, 180, 191, 192 and 202. Testing for an
        /// AFE error means listing each value.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFEShortCircuitError")]
        AFEShortCircuitError = 159,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFEBusUnbalancing")]
        AFEBusUnbalancing = 160,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError28")]
        InternalError28 = 161,
        /// <summary>
        /// MonitorCircuitAError through MotorBearingBError fill 162–172 in letter order. This gives
        /// monitor circuits A–D 162–165, cabinet circuits A–C 166–168, motor windings A–B 169–170
        /// and motor bearings A–B 171–172.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMonitorCircuitAError")]
        MonitorCircuitAError = 162,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMonitorCircuitBError")]
        MonitorCircuitBError = 163,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMonitorCircuitCError")]
        MonitorCircuitCError = 164,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMonitorCircuitDError")]
        MonitorCircuitDError = 165,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdCabinetCircuitAError")]
        CabinetCircuitAError = 166,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdCabinetCircuitBError")]
        CabinetCircuitBError = 167,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdCabinetCircuitCError")]
        CabinetCircuitCError = 168,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorWindingAError")]
        MotorWindingAError = 169,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorWindingBError")]
        MotorWindingBError = 170,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorBearingAError")]
        MotorBearingAError = 171,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMotorBearingBError")]
        MotorBearingBError = 172,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdCabinetOverheatError")]
        CabinetOverheatError = 173,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFEMainsUndervoltage")]
        AFEMainsUndervoltage = 174,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError31")]
        InternalError31 = 175,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError29")]
        InternalError29 = 176,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError30")]
        InternalError30 = 177,
        /// <summary>
        /// Value 178 has no member, so AFEIGBTOverheatError follows InternalError30 177 at 179.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFEIGBTOverheatError")]
        AFEIGBTOverheatError = 179,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFEContactorFeedbackError")]
        AFEContactorFeedbackError = 180,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdPresettingsTransferError")]
        PresettingsTransferError = 181,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdCircuitBreakerError")]
        CircuitBreakerError = 182,
        /// <summary>
        /// Value 183 is skipped. DBUnitOpCircuit at 184 starts the final unbroken run through 202,
        /// and it is distinct from DBUnitShortCircuit at 65.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDBUnitOpCircuit")]
        DBUnitOpCircuit = 184,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdDriveOverload")]
        DriveOverload = 185,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMultiDriveLinkError")]
        MultiDriveLinkError = 186,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI1ThermalDetectedError")]
        AI1ThermalDetectedError = 187,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAI1ThermalSensorError")]
        AI1ThermalSensorError = 188,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdBacklashError")]
        BacklashError = 189,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMSDeviceError")]
        MSDeviceError = 190,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFEModulationRateError")]
        AFEModulationRateError = 191,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFECurrentControlError")]
        AFECurrentControlError = 192,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdMainsFreqOutOfRange")]
        MainsFreqOutOfRange = 193,
        /// <summary>
        /// EncoderThermalDetectedError 195 and EncoderThermalSensorError 196 mirror the AI1 pair at
        /// 187–188. These are separate from Encoder 62, EncoderCoupling 43 and EncoderFeedbackLoss
        /// 11.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEncoderThermalDetectedError")]
        EncoderThermalDetectedError = 194,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEncoderThermalSensorError")]
        EncoderThermalSensorError = 195,
        /// <summary>
        /// EmptyConfiguration is the third configuration code, after 3 and 4.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdEmptyConfiguration")]
        EmptyConfiguration = 196,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdInternalError32")]
        InternalError32 = 197,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdBUOOverheaterror")]
        BUOOverheaterror = 198,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdBUOOvercurrenterror")]
        BUOOvercurrenterror = 199,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdFDR1Error")]
        FDR1Error = 200,
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdFDR2Error")]
        FDR2Error = 201,
        /// <summary>
        /// AFEBusRefError is the last member and the highest value at 202, so any larger code casts
        /// to an unnamed value. C# accepts the trailing comma, so a new member can be appended
        /// below without editing this line. It still needs its own explicit number and its own
        /// attribute string.
        /// </summary>
        [Common.CommonCore.StringEnumValueAttribute("DriveAxisErrorIdAFEBusRefError")]
        AFEBusRefError = 202,
    }
}
