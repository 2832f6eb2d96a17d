namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// PLC object name constant.
    /// </summary>
    public class PlcObjectNameConstants
    {
        /// <summary>
        /// The memory bit constant.
        /// </summary>
        public const string MemoryBitName = "%M";
       
        /// <summary>
        /// The memory word constant.
        /// </summary>
        public const string MemoryWordName = "%MW";
        
        /// <summary>
        /// The memory double word constant.
        /// </summary>
        public const string MemoryDoubleWordName = "%MD";

        /// <summary>
        /// The memory float word constant.
        /// </summary>
        public const string MemoryFloatName = "%MF";
       
        /// <summary>
        /// The constant memory word constant.
        /// </summary>
        public const string ConstantMemoryWordName = "%KW";
        
        /// <summary>
        /// The constant memory double word constant.
        /// </summary>
        public const string ConstantMemoryDoubleWordName = "%KD";

        /// <summary>
        /// The constant memory float word constant.
        /// </summary>
        public const string ConstantMemoryFloatName = "%KF";

        /// <summary>
        /// The counter constant.
        /// </summary>
        public const string CounterName = "%C";
        
        /// <summary>
        /// The fast counter constant.
        /// </summary>
        public const string FastCounterName = "%FC";
       
        /// <summary>
        /// The timer constant.
        /// </summary>
        public const string TimerName = "%TM";

        /// <summary>
        /// The drum constant.
        /// </summary>
        public const string DrumName = "%DR";

        /// <summary>
        /// The PID constant.
        /// </summary>
        public const string PidName = "PID";
       
        /// <summary>
        /// The internal register constant.
        /// </summary>
        public const string RegisterName = "%R";
        
        /// <summary>
        /// The internal shift bit register constant.
        /// </summary>
        public const string ShiftBitRegisterName = "%SBR";
        
        /// <summary>
        /// The step constant.
        /// </summary>
        public const string StepCounterName = "%SC";

        /// <summary>
        /// The sbk constant.
        /// </summary>
        public const string ScheduleBlockName = "%SCH";

        /// <summary>
        /// The sbk template constant.
        /// </summary>
        public const string ScheduleBlockTemplateName = "%SCH{0}";

        /// <summary>
        /// The sub routine constant.
        /// </summary>
        public const string SubroutinePrefix = "SR";

        /// <summary>
        /// The label constant.
        /// </summary>
        public const string LabelPrefix = "%L";

        /// <summary>
        /// The discret input constant.
        /// </summary>
        public const string DiscretInputName = "%I";

        /// <summary>
        /// The discret input template.
        /// </summary>
        public const string DiscretInputTemplate = "%I{0}.{1}";

        /// <summary>
        ///  The discret output template.
        /// </summary>
        public const string DiscretOutputTemplate = "%Q{0}.{1}";

        /// <summary>
        /// The discret output constant.
        /// </summary>
        public const string DiscretOutputName = "%Q";

        /// <summary>
        /// The analog input constant.
        /// </summary>
        public const string AnalogInputName = "%IW";

        /// <summary>
        /// The analog status input constant.
        /// </summary>
        public const string AnalogStatusInputName = "%IWS";

        /// <summary>
        /// The analog output constant.
        /// </summary>
        public const string AnalogOutputName = "%QW";

        /// <summary>
        /// The analog status output constant.
        /// </summary>
        public const string AnalogStatusOutputName = "%QWS";

        /// <summary>
        /// The high speed counter constant.
        /// </summary>
        public const string HighSpeedCounterName = "%HSC";

        /// <summary>
        /// The high speed counter template.
        /// </summary>
        public const string HighSpeedCounterTemplate = "%HSC{0}";

        /// <summary>
        /// The threshold template.
        /// </summary>
        public const string ThresholdTemplate = "{0}.TH{1}";

        /// <summary>
        /// The HSC threshold.
        /// </summary>
        public const string HighSpeedCounterThresholdTemplate = "%HSC{0}.TH{1}";

        /// <summary>
        /// The pulse train output constant.
        /// </summary>
        public const string PulseTrainOutputName = "%PLS/%PWM";

        /// <summary>
        /// Pulse train output constant.
        /// </summary>
        public const string PlsName = "%PLS";

        /// <summary>
        /// Pulse-width modulation constant.
        /// </summary>
        public const string PwmName = "%PWM";

        /// <summary>
        /// Pulse train output constant.
        /// </summary>
        public const string PtoName = "%PTO";

        /// <summary>
        /// Frequency generator constant.
        /// </summary>
        public const string FreqGenName = "%FREQGEN";

        /// <summary>
        /// The pulse train constant.
        /// </summary>
        public const string PulseTrainOutputFullTemplate = "%PLS{0}/%PWM{0}/%PTO{0}/%FREQGEN{0}";

        /// <summary>
        /// The PLS PWM PTO template.
        /// </summary>
        public const string PlsPwmPtoTemplate = "%PLS{0}/%PWM{0}/%PTO{0}";

        /// <summary>
        /// The PLS PWM template.
        /// </summary>
        public const string PlsPwmTemplate = "%PLS{0}/%PWM{0}";

        /// <summary>
        /// The PTO Frequency generator template.
        /// </summary>
        public const string PtoFreqGenTemplate = "%PTO{0}/%FREQGEN{0}";

        /// <summary>
        /// The PLS template.
        /// </summary>
        public const string PlsTemplate = "%PLS{0}";

        /// <summary>
        /// The PWM template.
        /// </summary>
        public const string PwmTemplate = "%PWM{0}";

        /// <summary>
        /// The PTO template.
        /// </summary>
        public const string PtoTemplate = "%PTO{0}";

        /// <summary>
        /// The frequency generator template.
        /// </summary>
        public const string FreqGenTemplate = "%FREQGEN{0}";

        /// <summary>
        /// The system bit name constant.
        /// </summary>
        public const string SystemBitNameConstant = "%S";

        /// <summary>
        /// The system word name constant.
        /// </summary>
        public static string SystemWordNameConstant = "%SW";

        /// <summary>
        /// The grafcet step name constant.
        /// </summary>
        public static string GrafcetStepNameConstant = "%X";

        /// <summary>
        /// The motion task table name constant.
        /// </summary>
        public static string MotionTaskTableNameConstant = "%MT";

        /// <summary>
        /// The message block constant.
        /// </summary>
        public const string MessageBlockNameConstant = "%MSG";

        /// <summary>
        /// The input assembly name.
        /// </summary>
        public const string InputAssemblyName = "%IWE";

        /// <summary>
        /// The output assembly name.
        /// </summary>
        public const string OutputAssemblyName = "%QWE";

        /// <summary>
        /// The input register name.
        /// </summary>
        public const string InputRegisterName = "%QWM";

        /// <summary>
        /// The holding register name.
        /// </summary>
        public const string HoldingRegisterName = "%IWM";

        /// <summary>
        /// The input assembly template.
        /// </summary>
        public const string InputAssemblyTemplate = "%IWE{0}";

        /// <summary>
        /// The output assembly template.
        /// </summary>
        public const string OutputAssemblyTemplate = "%QWE{0}";

        /// <summary>
        /// The input register template.
        /// </summary>
        public const string InputRegisterTemplate = "%QWM{0}";

        /// <summary>
        /// The holding register template.
        /// </summary>
        public const string HoldingRegisterTemplate = "%IWM{0}";

        /// <summary>
        /// The digital input io scanner constant.
        /// </summary>
        public const string DigitalInputIoScannerName = "%IN";

        /// <summary>
        /// The digital input io scanner template.
        /// </summary>
        public const string DigitalInputIoScannerTemplate = "%IN{0}.{1}.{2}";

        /// <summary>
        /// The digital output io scanner constant.
        /// </summary>
        public const string DigitalOutputIoScannerName = "%QN";

        /// <summary>
        /// The digital output io scanner template.
        /// </summary>
        public const string DigitalOutputIoScannerTemplate = "%QN{0}.{1}.{2}";

        /// <summary>
        /// The register input io scanner name.
        /// </summary>
        public const string RegisterInputIoScannerName = "%IWN";

        /// <summary>
        /// The register input io scanner template.
        /// </summary>
        public const string RegisterInputIoScannerTemplate = "%IWN{0}.{1}.{2}";

        /// <summary>
        /// The register output io scanner name.
        /// </summary>
        public const string RegisterOutputIoScannerName = "%QWN";

        /// <summary>
        /// The register output io scanner template.
        /// </summary>
        public const string RegisterOutputIoScannerTemplate = "%QWN{0}.{1}.{2}";

        /// <summary>
        /// The register input status io scanner name.
        /// </summary>
        public const string RegisterInputStatusIoScannerName = "%IWNS";

        /// <summary>
        /// The register input status io scanner template.
        /// </summary>
        public const string RegisterInputStatusIoScannerTemplate = "%IWNS{0}.{1}";

        /// <summary>
        /// The register device status io scanner template.
        /// </summary>
        public const string RegisterDeviceStatusIoScannerTemplate = "%IWNS{0}";

        /// <summary>
        /// The Bus coupler name.
        /// </summary>
        public const string BcDigitalInputIoScannerName = "%I";

        /// <summary>
        /// The Bus coupler template
        /// </summary>
        public const string BcDigitalInputIoScannerTemplate = "%I{0}"; 

        /// <summary>
        /// The Bus couler name.
        /// </summary>
        public const string BcDigitalOutputIoScannerName = "%Q";

        /// <summary>
        /// The Bus coupler template
        /// </summary>
        public const string BcDigitalOutputIoScannerTemplate = "%Q{0}" ;

        /// <summary>
        /// The Bus coupler name
        /// </summary>
        public const string BcRegisterInputIoScannerName = "%IW";

        /// <summary>
        /// The Bus coupler template
        /// </summary>
        public const string BcRegisterInputIoScannerTemplate = "%IW{0}";

        /// <summary>
        /// The Bus coupler name
        /// </summary>
        public const string BcRegisterOutputIoScannerName = "%QW";

        /// <summary>
        /// The Bus coupler template
        /// </summary>
        public const string BcRegisterOutputIoScannerTemplate = "%QW{0}";

        /// <summary>
        /// The Bus coupler name
        /// </summary>
        public const string BcRegisterInputStatusIoScannerName = "%IWS";

        /// <summary>
        /// The Bus coupler template
        /// </summary>
        public const string BcRegisterInputStatusIoScannerTemplate = "%IWS{0}";
        
        /// <summary>
        /// The drive name.
        /// </summary>
        public const string DriveName = "%DRV";

        /// <summary>
        /// The drive template.
        /// </summary>
        public const string DriveTemplate = "%DRV{0}";
 
        /// <summary>
        /// The user function parameter constant.
        /// </summary>
        public const string UserFunctionParameterName = "%PARAM";

        /// <summary>
        /// The user function parameter template.
        /// </summary>
        public const string UserFunctionParameterTemplate = "%PARAM{0}";

        /// <summary>
        /// The user function variable constant.
        /// </summary>
        public const string UserFunctionVariableName = "%VAR";
               
        /// <summary>
        /// The user function variable template.
        /// </summary>
        public const string UserFunctionVariableTemplate = "%VAR{0}";

        /// <summary>
        /// The user function return constant.
        /// </summary>
        public const string UserFunctionReturnName = "%RET";

        /// <summary>
        /// The user function parameter compil name.
        /// </summary>
        public const string UserFunctionParameterCompilName = "%UDFPARAM";

        /// <summary>
        /// The user function parameter compil template.
        /// </summary>
        public const string UserFunctionParameterCompilTemplate = "%PARAM{0}";
        

        /// <summary>
        /// The user function variable compil name.
        /// </summary>
        public const string UserFunctionVariableCompilName = "%UDFVAR";

        /// <summary>
        /// The user function variable compil template.
        /// </summary>
        public const string UserFunctionVariableCompilTemplate = "%VAR{0}";

        /// <summary>
        /// The user function return compil name.
        /// </summary>
        public const string UserFunctionReturnCompilName = "%UDFRETURN";

        /// <summary>
        /// The user define function block.
        /// </summary>
        public const string UserDefineFunctionBlock = "%UDFB";

        /// <summary>
        /// The high speed counter value extension name.
        /// </summary>
        public const string HighSpeedCounterValueExtensionName = "V";
        
        /// <summary>
        /// The high speed counter value name.
        /// </summary>
        public const string HighSpeedCounterValueDoubleExtensionName = "VD";

         /// <summary>
        /// The high speed counter value name.
        /// </summary>
        public const string HighSpeedCounterRuntimePresetExtensionName = "P";
        
        /// <summary>
        /// The high speed counter value name.
        /// </summary>
        public const string HighSpeedCounterRuntimePresetDoubleExtensionName = "PD";

        /// <summary>
        /// The high speed counter count direction name.
        /// </summary>
        public const string HighSpeedCounterCountDirectionExtensionName = "U";

        /// <summary>
        /// The high speed counter capture name.
        /// </summary>
        public const string HighSpeedCounterCaptureExtensionName = "C";

        /// <summary>
        /// The high speed counter capture name.
        /// </summary>
        public const string HighSpeedCounterCaptureDoubleExtensionName = "CD";

        /// <summary>
        /// The high speed counter.S0 name.
        /// </summary>
        public const string HighSpeedCounterRuntimeThresholdS0ExtensionName = "S0";

        /// <summary>
        /// The high speed counter S0 double name.
        /// </summary>
        public const string HighSpeedCounterRuntimeThresholdS0DoubleExtensionName = "S0D";

        /// <summary>
        /// The high speed counter S1 name.
        /// </summary>
        public const string HighSpeedCounterRuntimeThresholdS1ExtensionName = "S1";

        /// <summary>
        /// The high speed counter S1 double name.
        /// </summary>
        public const string HighSpeedCounterRuntimeThresholdS1DoubleExtensionName = "S1D";

        /// <summary>
        /// The high speed counter overflow name.
        /// </summary>
        public const string HighSpeedCounterOverflowExtensionName = "F";

        /// <summary>
        /// The high speed counter time base name.
        /// </summary>
        public const string HighSpeedCounterTimeBaseExtensionName = "T";

        /// <summary>
        /// The high speed counter Reflex0 name.
        /// </summary>
        public const string HighSpeedCounterReflex0ExtensionName = "R";

        /// <summary>
        /// The high speed counter Reflex1 name.
        /// </summary>
        public const string HighSpeedCounterReflex1ExtensionName = "S";

        /// <summary>
        /// The high speed counter Th0 name.
        /// </summary>
        public const string HighSpeedCounterTh0ExtensionName = "TH0";

        /// <summary>
        /// The high speed counter Th1 name.
        /// </summary>
        public const string HighSpeedCounterTh1ExtensionName = "TH1";
        
        /// <summary>
        /// The high speed counter frequency meter validity name.
        /// </summary>
        public const string HighSpeedCounterFrequencyMeterValidityExtensionName = "M";

        /// <summary>
        /// The pulse train output runtime preset constant.
        /// </summary>
        public const string PulseTrainOutputRuntimePresetExtensionName = "P";

        /// <summary>
        /// The pulse train output pulses number constant.
        /// </summary>
        public const string PulseTrainOutputPulsesNumberExtensionName = "N";

        /// <summary>
        /// The pulse train output pulses number constant.
        /// </summary>
        public const string PulseTrainOutputPulsesNumberDoubleExtensionName = "ND";

        /// <summary>
        /// The pulse train output done constant.
        /// </summary>
        public const string PulseTrainOutputDoneExtensionName = "D";

        /// <summary>
        /// The pulse train current constant.
        /// </summary>
        public const string PulseTrainOutputCurrentExtensionName = "Q";

        /// <summary>
        /// The pulse train output duty cycle constant.
        /// </summary>
        public const string PulseTrainOutputDutyCycleExtensionName = "R";

        /// <summary>
        /// The pulse train output runtime frequency constant.
        /// </summary>
        public const string PulseTrainOutputRuntimeFrequencyExtensionName = "FREQ";

        /// <summary>
        /// The pulse train output erro Id constant.
        /// </summary>
        public const string PulseTrainOutputErrorIdExtensionName = "ERRORID";

        /// <summary>
        /// The pulse train error constant.
        /// </summary>
        public const string PulseTrainOutputErrorExtensionName = "ERROR";

        /// <summary>
        /// The pulse train in frequency constant.
        /// </summary>
        public const string PulseTrainOutputInFreqExtensionName = "INFREQ";

        /// <summary>
        /// The pulse train busy constant.
        /// </summary>
        public const string PulseTrainOutputBusyExtensionName = "BUSY";

        /// <summary>
        /// The timer value extension name.
        /// </summary>
        public const string TimerValueExtensionName = "V";

        /// <summary>
        /// The timer done extension name.
        /// </summary>
        public const string TimerDoneExtensionName = "Q";

        /// <summary>
        /// The timer runtime preset extension name.
        /// </summary>
        public const string TimerRuntimePresetExtensionName = "P";

        /// <summary>
        /// The schedule block start day extension name constant.
        /// </summary>
        public const string ScheduleBlockStartDayExtensionName = "STARTDAY";

        /// <summary>
        /// The schedule block start month extension name constant.
        /// </summary>
        public const string ScheduleBlockStartMonthExtensionName = "STARTMONTH";

        /// <summary>
        /// The schedule block start hours extension name constant.
        /// </summary>
        public const string ScheduleBlockStartHoursExtensionName = "STARTHOUR";

        /// <summary>
        /// The schedule block start minutes extension name constant.
        /// </summary>
        public const string ScheduleBlockStartMinutesExtensionName = "STARTMIN";

        /// <summary>
        /// The schedule block end day extension name constant.
        /// </summary>
        public const string ScheduleBlockEndDayExtensionName = "ENDDAY";

        /// <summary>
        /// The schedule block end month extension name constant.
        /// </summary>
        public const string ScheduleBlockEndMonthExtensionName = "ENDMONTH";

        /// <summary>
        /// The schedule block end hours extension name constant.
        /// </summary>
        public const string ScheduleBlockEndHoursExtensionName = "ENDHOUR";

        /// <summary>
        /// The schedule block end minutes extension name constant.
        /// </summary>
        public const string ScheduleBlockEndMinutesExtensionName = "ENDMIN";

        /// <summary>
        /// The schedule block days of week extension name constant.
        /// </summary>
        public const string ScheduleBlockDaysOfWeekExtensionName = "DOW";
 
        /// <summary>
        /// The counter value extension name.
        /// </summary>
        public const string CounterValueExtensionName = "V";

        /// <summary>
        /// The counter done extension name.
        /// </summary>
        public const string CounterDoneExtensionName = "D";

        /// <summary>
        /// The counter empty extension name.
        /// </summary>
        public const string CounterEmptyExtensionName = "E";
        
        /// <summary>
        /// The counter full extension name.
        /// </summary>
        public const string CounterFullExtensionName = "F";
        
        /// <summary>
        /// The counter runtime preset extension name.
        /// </summary>
        public const string CounterRuntimePresetExtensionName = "P";

        /// <summary>
        /// The fast counter value extension name.
        /// </summary>
        public const string FastCounterValueExtensionName = "V";

        /// <summary>
        /// The fast counter extension name.
        /// </summary>
        public const string FastCounterValueDoubleExtensionName = "VD";

        /// <summary>
        /// The fast counter done extension name.
        /// </summary>
        public const string FastCounterDoneExtensionName = "D";

        /// <summary>
        /// The fast counter runtime preset extension name.
        /// </summary>
        public const string FastCounterRuntimePresetExtensionName = "P";

        /// <summary>
        /// The fast counter runtime present extension name.
        /// </summary>
        public const string FastCounterRuntimePresetDoubleExtensionName = "PD";

        /// <summary>
        /// The register input extension name.
        /// </summary>
        public const string RegisterInputExtensionName = "I";

        /// <summary>
        /// The register output extension name.
        /// </summary>
        public const string RegisterOutputExtensionName = "O";

        /// <summary>
        /// The register empty extension name.
        /// </summary>
        public const string RegisterEmptyExtensionName = "E";
        

        /// <summary>
        /// The register full extension name.
        /// </summary>
        public const string RegisterFullExtensionName = "F";
        
        /// <summary>
        /// The message block error extension name.
        /// </summary>
        public const string MessageBlockErrorExtensionName = "E";

        /// <summary>
        /// The message block done extension name.
        /// </summary>
        public const string MessageBlockDoneExtensionName = "D";

        /// <summary>
        /// The message block error code extension name.
        /// </summary>
        public const string MessageBlockErrorCodeExtensionName = "V";

        /// <summary>
        /// The drum current step extension name.
        /// </summary>
        public const string DrumCurrentStepExtensionName = "S";

        /// <summary>
        /// The drum full extension name.
        /// </summary>
        public const string DrumFullExtensionName = "F";
    }
}
