using CommonServiceLocator;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// The PLC limitation constant.
    /// </summary>
    public static class PlcObjectLimitationConstants
    {
        /// <summary>
        /// The step counter limitation constant.
        /// </summary>
        public const int StepCounterLimitation = 256;

        /// <summary>
        /// The limitation of shift bit register.
        /// </summary>
        public const int ShiftBitRegisterLimitation = 16;

        /// <summary>
        /// Limitation based on the plc: the technical configuration of the current project's CPU,
        /// looked up on each use through the registered context, so the limits follow the CPU.
        /// </summary>
        private static TechnicalConfiguration _technicalConf
        {
            get { return ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration; }
        }

        /// <summary>
        /// The limitation for system bit.
        /// </summary>
        public static int SystemBitLimitation
        {
            // Limits without a fixed value are read from the CPU's technical configuration on
            // every call.
            get { return _technicalConf.PlcNumberSysBits; }
        }

        /// <summary>
        /// The limitation for system word.
        /// </summary>
        public static int SystemWordLimitation
        {
            get { return _technicalConf.PlcNumberSysWords; }
        }

        /// <summary>
        /// The limitation for the message block.
        /// </summary>
        public static int MessageBlockLimitation
        {
            // Fixed at 3 whatever CPU is configured.
            get { return 3; }
        }

        /// <summary>
        /// The memory bit limitation constant.
        /// </summary>
        public static int MemoryBitLimitation
        {
            get { return _technicalConf.InternalBitsMax; }
        }

        /// <summary>
        /// The memory word limitation constant.
        /// </summary>
        public static int MemoryWordLimitation
        {
            get { return _technicalConf.MemoryWordsMax; }
        }

        /// <summary>
        /// The constant double word limitation constant.
        /// </summary>
        public static int ConstantDoubleWordLimitation
        {
            // One less than the word count because each double needs two consecutive words; with
            // 512 constant words the last double would start at 510, so 511 double slots.
            get { return ConstantWordLimitation - 1; }
        }

        /// <summary>
        /// The memory double word limitation constant.
        /// </summary>
        public static int MemoryDoubleWordLimitation
        {
            // Two consecutive memory words per double: 1000 words gives 999 possible doubles.
            get { return MemoryWordLimitation - 1; }
        }

        /// <summary>
        /// The constant float word limitation constant.
        /// </summary>
        public static int ConstantFloatLimitation
        {
            // Floats take two words like doubles, so this is the same bound as the constant
            // doubles.
            get { return ConstantWordLimitation - 1; }
        }

        /// <summary>
        /// The memory float limitation constant.
        /// </summary>
        public static int MemoryFloatLimitation
        {
            // Same two-word rule as MemoryDoubleWordLimitation.
            get { return MemoryWordLimitation - 1; }
        }

        /// <summary>
        /// The constant word limitation constant.
        /// </summary>
        public static int ConstantWordLimitation
        {
            get { return _technicalConf.MemoryConstantWordsMax; }
        }

        /// <summary>
        /// The bit extraction limitation constant.
        /// </summary>
        public static int BitExtractionLimitation
        {
            // Tied to the shift bit register size, so bit extraction covers 16 bits.
            get { return ShiftBitRegisterLimitation; }
        }

        /// <summary>
        /// The rung label limitation constant.
        /// </summary>
        public static int RungLabelLimitation
        {
            get { return _technicalConf.LabelsMax; }
        }

        /// <summary>
        /// The all labels limitation constant.
        /// </summary>
        public static int AllLabelsLimitation
        {
            // This value comes from the loop conditions maximum, not from the labels maximum.
            get { return _technicalConf.LoopConditionsMax; }
        }

        /// <summary>
        /// The subroutine limitation constant.
        /// </summary>
        public static int SubroutineLimitation
        {
            get { return _technicalConf.SubroutinesMax; }
        }

        /// <summary>
        /// The user function pou limitation constant.
        /// </summary>
        public static int UserFunctionPouLimitation
        {
            get { return _technicalConf.UdfMax; }
        }

        /// <summary>
        /// The rising falling limitation constant.
        /// </summary>
        public static int RisingFallingLimitation
        {
            get { return _technicalConf.RisingMax; }
        }

        /// <summary>
        /// Function blocks limitation constant.
        /// </summary>
        public static int FunctionBlocksRungLimitation
        {
            // Fixed at 5 whatever CPU is configured.
            get { return 5; }
        }
        /// <summary>
        /// User function block pou limitation constant
        /// </summary>
        public static int UserFunctionBlockPouLimitation
        {
            // Shares the user function maximum, so both limits move together.
            get { return _technicalConf.UdfMax; }
        }

        /// <summary>
        /// User function pou objects limitation
        /// </summary>
        public static int UserFunctionPouObjectsLimitation { get { return _technicalConf.UdfObjectsMax; } }
    }
}
