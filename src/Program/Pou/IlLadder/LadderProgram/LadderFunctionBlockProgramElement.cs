/*
 * Models a function-block element in a ladder rung and sizes it in grid cells. Both constructors
 * fill the input and output lists first and only then compute width and height, because the height
 * of a user-defined block depends on those lists. Width comes from a fixed table of types, giving
 * 4 or 2, and any other type throws. Height comes first from the function block factory when the
 * factory recognises the type, and otherwise from a second table.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram
{
    /// <summary>
    /// Ladder function block program element
    /// </summary>
    /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram.LadderProgramElement" />
    /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram.ILadderFunctionBlockProgramElement" />
    public class LadderFunctionBlockProgramElement : LadderProgramElement, ILadderFunctionBlockProgramElement
    {
        /// <summary>
        /// These lists are filled only in the constructors. Inputs and Outputs return them
        /// directly, typed as IEnumerable.
        /// </summary>
        private List<string> _inputs;
        private List<string> _outputs;

        /// <summary>
        /// Gets a value indicating whether this <see cref="LadderProgramElement"/> is a function block.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is function block; otherwise, <c>false</c>.
        /// </value>
        public override bool IsFunctionBlock
        {
            get
            {
                // Overrides the base value of false, so every instance of this class reports
                // itself as a function block.
                return true;
            }
        }

        /// <summary>
        /// Gets the inputs.
        /// </summary>
        /// <value>
        /// The inputs.
        /// </value>
        public IEnumerable<string> Inputs
        {
            get
            {
                return _inputs;
            }
        }

        /// <summary>
        /// Gets the outputs.
        /// </summary>
        /// <value>
        /// The outputs.
        /// </value>
        public IEnumerable<string> Outputs
        {
            get
            {
                return _outputs;
            }
        }

        /// <summary>
        /// Gets the base address.
        /// </summary>
        /// <value>
        /// The base address.
        /// </value>
        public string BaseAddress
        {
            // Set only by the constructors. The parameterless constructor sets it to an empty
            // string.
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LadderFunctionBlockProgramElement"/> class.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="name">The name.</param>
        /// <param name="baseAddress">The base address.</param>
        /// <param name="inputs">The inputs.</param>
        /// <param name="outputs">The outputs.</param>
        public LadderFunctionBlockProgramElement(ProgramElementTypes elementType, string name, string baseAddress, IEnumerable<string> inputs, IEnumerable<string> outputs)
            : base(elementType, name)
        {
            this.BaseAddress = baseAddress;

            this._inputs = new List<string>();
            // AddRange copies the caller's elements into a private list, so changes the caller
            // later makes to its own collection do not reach this element. A null inputs or
            // outputs argument throws.
            this._inputs.AddRange(inputs);

            this._outputs = new List<string>();
            this._outputs.AddRange(outputs);

            // The base two-argument constructor does not size the element, so without these calls
            // Width and Height would stay 0. They must run after the lists are filled.
            ComputeLadderElementWidth();
            ComputeLadderElementHeight();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LadderFunctionBlockProgramElement"/> class.
        /// </summary>
        public LadderFunctionBlockProgramElement()
            : base(ProgramElementTypes.UserDefineFunctionBlock, ProgramElementTypes.UserDefineFunctionBlock.ToString().ToUpperInvariant())
        {
            // Builds a UserDefineFunctionBlock whose name is the upper-cased enum name, with no
            // address and no pins. Its width is 4, and its height is 2 unless the factory
            // recognises the type.
            this.BaseAddress = string.Empty;

            this._inputs = new List<string>();

            this._outputs = new List<string>();

            ComputeLadderElementWidth();
            ComputeLadderElementHeight();
        }

        #region Protected Methods

        /// <summary>
        /// Computes the width of a function block
        /// </summary>
        protected override void ComputeLadderElementWidth()
        {
            // Width depends only on the element type. Types that are missing here, such as
            // Comparison, cannot be built as this class.
            switch (ElementType)
            {
                case ProgramElementTypes.McMotionTaskPto:
                case ProgramElementTypes.McPowerPto:
                case ProgramElementTypes.McMoveVelocityPto:
                case ProgramElementTypes.McMoveRelativePto:
                case ProgramElementTypes.McMoveAbsolutePto:
                case ProgramElementTypes.McHomePto:
                case ProgramElementTypes.McSetPositionPto:
                case ProgramElementTypes.McStopPto:
                case ProgramElementTypes.McHaltPto:
                case ProgramElementTypes.McReadActualVelocityPto:
                case ProgramElementTypes.McReadActualPositionPto:
                case ProgramElementTypes.McReadStsPto:
                case ProgramElementTypes.McReadMotionStatePto:
                case ProgramElementTypes.McReadAxisErrorPto:
                case ProgramElementTypes.McResetPto:
                case ProgramElementTypes.McTouchProbePto:
                case ProgramElementTypes.McAbortTriggerPto:
                case ProgramElementTypes.McReadParameterPto:
                case ProgramElementTypes.McWriteParameterPto:
                case ProgramElementTypes.ReadVarBasic:
                case ProgramElementTypes.WriteVarBasic:
                case ProgramElementTypes.WriteReadVarBasic:
                case ProgramElementTypes.SendRecvMsgBasic:
                case ProgramElementTypes.SendRecvSMS:
                case ProgramElementTypes.FrequencyGenerator:
                case ProgramElementTypes.RtcFunctionBlock:
                case ProgramElementTypes.McPowerAtv:
                case ProgramElementTypes.McResetAtv:
                case ProgramElementTypes.McJogAtv:
                case ProgramElementTypes.McMoveVelAtv:
                case ProgramElementTypes.McStopAtv:
                case ProgramElementTypes.McReadStatusAtv:
                case ProgramElementTypes.McReadMotionStateAtv:
                case ProgramElementTypes.UserDefineFunctionBlock:
                case ProgramElementTypes.DataLoggingBlock:
                    // The motion, communication, logging, clock and user-defined blocks take four
                    // cells across.
                    this._width = 4;
                break;

                case ProgramElementTypes.Register:
                case ProgramElementTypes.Counter:
                case ProgramElementTypes.StepCounter:               
                case ProgramElementTypes.HighSpeedCounter:
                case ProgramElementTypes.ShiftBitRegister:
                case ProgramElementTypes.Drum:
                case ProgramElementTypes.Timer:
                case ProgramElementTypes.Message:
                case ProgramElementTypes.Pulse:
                case ProgramElementTypes.ModulationPulse:
                case ProgramElementTypes.FastCounter:
                    // The classic blocks such as timers and counters take two cells across.
                    this._width = 2;
                break;
                default :
                    // The exception is thrown during construction, so the element is never
                    // created.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Computes the height of a function block
        /// </summary>
        protected override void ComputeLadderElementHeight()
        {
            // The factory check runs before the switch and takes precedence over it. For any type
            // the factory claims, the table below is never used.
            if (FunctionBlockFactoryManager.Instance.IsFunctionBlock(ElementType))
            {
                var functionBlockType = FunctionBlockFactoryManager.Instance.CreateSingle(ElementType);
                // An instance is created only to read its pin counts. The height is the larger
                // count: for example, 3 inputs and 5 outputs give a height of 5.
                this._height = Math.Max(functionBlockType.Inputs.Length, functionBlockType.Outputs.Length);
                return;
            }

            // A type that neither the factory nor this switch matches leaves _height unchanged,
            // which is 0 for a newly constructed element.
            switch (ElementType)
            {
                case ProgramElementTypes.Drum:
                case ProgramElementTypes.Timer:
                case ProgramElementTypes.Message:
                case ProgramElementTypes.Pulse:
                case ProgramElementTypes.ModulationPulse:
                case ProgramElementTypes.FastCounter:
                    this._height = 2;
                break;
                case ProgramElementTypes.Register:
                case ProgramElementTypes.StepCounter:
                case ProgramElementTypes.ShiftBitRegister:
                case ProgramElementTypes.FrequencyGenerator:
                    this._height = 3;
                break;
                case ProgramElementTypes.Counter:
                case ProgramElementTypes.HighSpeedCounter:
                    this._height = 4;
                break;
                case ProgramElementTypes.UserDefineFunctionBlock:
                    // The height is the longer pin list, but never less than 2. For example, 1
                    // input and 3 outputs give 3, and no pins give 2.
                    this._height = Math.Max(2, Math.Max(this._inputs.Count, this._outputs.Count));
                break;
            }
        }
        #endregion
    }
}
