using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// Defines the relation between a forloop circuit and a label ans also
    /// is used to help restore the issue when loop circuit and label have different index values.
    /// </summary>
    public class ForLabelRelation : LoopCondLabelRelation
    {
        #region Constants

        /// <summary>
        /// Format to use to export for commad
        /// Property format refer to the following :
        /// ForLabel(): LoopCounter;StartValue;Sign;EndValue;IncrementationStep
        /// "{0}, {1}, {2}, {3}, {4}"
        /// </summary>
        public const string ForExpressionFormat = "{0}, {1}, {2}, {3}, {4}";
        #endregion

        #region Public properties

        /// <summary>
        /// For loop type
        /// </summary>
        public override ProgramElementTypes Type
        {
            get
            {
                // Always For, whatever the base field holds, and there is no setter, so assigning
                // Type through the base setter still reads back as For.
                return ProgramElementTypes.For;
            }
        }

        /// <summary>
        /// The variable or the table element that is used as the loop
        /// counter in the ForLabel instruction
        /// </summary>
        public string LoopCounter
        {
            get { return _loopCounter; }
            set
            {
                // A value that differs only in letter case from the current one is ignored, so the
                // first casing set is kept. When the current value is null or empty, any value,
                // including null, is stored.
                if (string.IsNullOrEmpty(_loopCounter) || !_loopCounter.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    _loopCounter = value;
                }
            }
        }

        /// <summary>
        /// The variable or constant that is used as the loop start
        /// value in the ForLabel instruction
        /// </summary>
        public string StartValue
        {
            get { return _startValue; }
            set
            {
                // Same rule as LoopCounter: a case-only change keeps the earlier text.
                if (string.IsNullOrEmpty(_startValue) || !_startValue.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    _startValue = value;
                }
            }
        }

        /// <summary>
        /// The loop end value sign. It can have the
        /// value "&lt;" for Less Than or "&gt;" for Greater Then. If the
        /// loop start value is greater than loop end value set this
        /// property to "&lt;" else to "&gt;".
        /// </summary>
        public string Sign
        {
            get { return _sign; }
            set
            {
                // With a case-insensitive compare, a case-only change never replaces the stored
                // sign.
                if (string.IsNullOrEmpty(_sign) || !_sign.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    _sign = value;
                }
            }
        }

        /// <summary>
        /// The variable, constant or calculation that is used as
        /// the loop end value in the ForLabel instruction
        /// </summary>
        public string EndValue
        {
            get { return _endValue; }
            set
            {
                // A change that differs only in case is dropped, as with the other loop settings.
                if (string.IsNullOrEmpty(_endValue) || !_endValue.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    _endValue = value;
                }
            }
        }

        /// <summary>
        /// The variable or constant used to increment the loop
        /// counter in the ForLabel instruction. Valid only for positive
        /// values.
        /// </summary>
        public string IncrementationStep
        {
            get { return _incrementationStep; }
            set
            {
                // The positive-only rule in the summary is not checked here; any string is stored.
                if (string.IsNullOrEmpty(_incrementationStep) || !_incrementationStep.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    _incrementationStep = value;
                }
            }
        }
        #endregion

        #region Private properties

        private string _loopCounter;
        private string _startValue;
        private string _sign;
        private string _endValue;
        private string _incrementationStep;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ForLabelRelation()
            : base()
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="loopCounter">loopCounter</param>
        /// <param name="startValue">startValue</param>
        /// <param name="sign">sign</param>
        /// <param name="endValue">endValue</param>
        ///  <param name="incrementationStep">incrementationStep</param>
        public ForLabelRelation(int index, string loopCounter, string startValue,string sign,
             string endValue, string incrementationStep)
        {
            // Setters are used here, but all fields start as null, so every argument is stored as
            // given.
            Index = index;
            // Set the label to default to -1 when there is no label.
            Label = -1;
            // The five values fill ForExpressionFormat in this order: counter, start, sign, end,
            // step. For example "i, 0, <, 10, 1".
            LoopCounter = loopCounter;
            StartValue = startValue;
            Sign = sign;
            EndValue = endValue;
            IncrementationStep = incrementationStep;
        }
        #endregion
    }
}
