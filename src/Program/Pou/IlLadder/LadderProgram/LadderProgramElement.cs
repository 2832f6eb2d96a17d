using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram
{
    /// <summary>
    /// Ladder program element
    /// </summary>
    /// <seealso cref="JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram.ILadderProgramElement" />
    public class LadderProgramElement : ILadderProgramElement
    {
        /// <summary>
        /// The element type
        /// </summary>
        protected readonly ProgramElementTypes _elementType;
        /// <summary>
        /// Name of the element
        /// </summary>
        protected readonly string _elementName;

        /// <summary>
        /// Grid cells the element takes up in a rung; set only by the Compute methods.
        /// </summary>
        protected int _height;
        protected int _width;

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>
        /// The type of the element.
        /// </value>
        public ProgramElementTypes ElementType
        {
            get
            {
                return _elementType;
            }
        }

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <value>
        /// The name of the element.
        /// </value>
        public string ElementName
        {
            get
            {
                return _elementName;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="LadderProgramElement"/> is a function block.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is function block; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsFunctionBlock
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public int Height
        {
            get { return _height; }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public int Width
        {
            get { return _width; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LadderProgramElement"/> class.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        public LadderProgramElement(ProgramElementTypes elementType)
            : this(elementType, elementType.ToString().ToUpperInvariant())
        {
            // Only this public constructor sizes the element; the protected one leaves width and
            // height at 0 unless the subclass computes them.
            ComputeLadderElementWidth();
            ComputeLadderElementHeight();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LadderProgramElement"/> class.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="elementName">Name of the element.</param>
        protected LadderProgramElement(ProgramElementTypes elementType, string elementName)
        {
            _elementType = elementType;
            _elementName = elementName;
        }

        #region Private Methods

        /// <summary>
        /// Computes the width of the element
        /// </summary>
        protected virtual void ComputeLadderElementWidth()
        {
            // Comparison, operation and For blocks take two cells; every other simple element
            // takes one.
            switch (ElementType)
            {
                case ProgramElementTypes.Comparison:
                case ProgramElementTypes.Operation:
                case ProgramElementTypes.For:
                    this._width = 2;
                break;
                default:
                    this._width = 1;
                break;
            }
        }

        /// <summary>
        /// Computes the height of the element
        /// </summary>
        protected virtual void ComputeLadderElementHeight()
        {
            this._height = 1;
        }
        #endregion

        /// <summary>
        /// Determines whether the specified element has the same name as this instance.
        /// </summary>
        public bool Equals(LadderProgramElement ladderProgramElementType)
        {
            return this._elementName == ladderProgramElementType.ElementName;
        }
    }
}
