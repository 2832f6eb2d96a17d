/*
 * Represents one cell of a ladder rung: an element type placed at a row and column, with a chosen
 * connection and descriptor, symbol, comment and expression strings attached. Every setter raises
 * a change only when the value differs. The ElementType setter also normalizes several variant
 * types and assigns a default left connection. There are two copy paths. The copy constructor
 * writes fields directly and passes the given id to the base. Clone sends the type through the
 * normalizing setter and then runs SetDeepClean. IsFinalElement, ToString and Equals derive their
 * results from the fields without changing them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    [Serializable]
    public class LadderEntity : EntityId
    {
        #region Filed

        /// <summary>
        /// Holds the normalized type: assigning a NoBranch variant or AbsolutVerticalLine through
        /// ElementType never leaves that variant here.
        /// </summary>
        private ProgramElementTypes _elementType;
        private string _elementName;
        private int _row;
        private int _column;
        private Connections _chosenConnection;
        /// <summary>
        /// Has no property; only the copy constructor and Clone carry it along.
        /// </summary>
        private bool _isAutoCreated;
        private string _descriptor;
        private string _comment;
        private string _symbol;
        private string _comparisonExpression;
        private string _operationExpression;
        private string _forExpression;
        private ConversionFlag _conversionFlag;
        #endregion

        #region Property

        public ProgramElementTypes ElementType
        {
            get
            {
                return _elementType;
            }
            set
            {
                // The check compares the raw incoming value. Assigning NormalContactNoBranch to an
                // element already holding NormalContact therefore still passes it, rewrites
                // NormalContact and raises ElementType again.
                if (_elementType != value)
                {
                    // The four NoBranch variants are stored as their plain contact or edge type,
                    // and AbsolutVerticalLine as VerticalLine; every other value is stored
                    // unchanged.
                    if (value == ProgramElementTypes.NormalContactNoBranch)
                    {
                        _elementType = ProgramElementTypes.NormalContact;
                    }
                    else if (value == ProgramElementTypes.NegatedContactNoBranch)
                    {
                        _elementType = ProgramElementTypes.NegatedContact;
                    }
                    else if (value == ProgramElementTypes.RisingEdgeNoBranch)
                    {
                        _elementType = ProgramElementTypes.RisingEdge;
                    }
                    else if (value == ProgramElementTypes.FallingEdgeNoBranch)
                    {
                        _elementType = ProgramElementTypes.FallingEdge;
                    }
                    else if (value == ProgramElementTypes.AbsolutVerticalLine)
                    {
                        _elementType = ProgramElementTypes.VerticalLine;
                    }
                    else
                    {
                        _elementType = value;
                    }
                    // Raised before the default connection is applied, so listeners see the new
                    // type while ChosenConnection may still be None.
                    this.RaisePropertyChanged("ElementType", true, true);

                    // Set connection to left by default
                    if (_chosenConnection == Connections.None
                        && _elementType != ProgramElementTypes.VerticalLine
                        && _elementType != ProgramElementTypes.Line
                        && _elementType != ProgramElementTypes.None)
                    {
                        // Goes through the property, so the connection change is raised too. An
                        // element that already has a connection, or whose type is VerticalLine,
                        // Line or None, keeps what it has. For example, setting Coil on a new
                        // entity makes its connection Left.
                        this.ChosenConnection = Connections.Left;
                    }
                }
            }
        }

        public string ElementName
        {
            get
            {
                return _elementName;
            }
            set
            {
                if (_elementName != value)
                {
                    _elementName = value;
                    this.RaisePropertyChanged("ElementName", true, true);
                }
            }
        }

        public string Descriptor
        {
            get
            {
                return _descriptor;
            }
            set
            {
                if (_descriptor != value)
                {
                    _descriptor = value;
                    this.RaisePropertyChanged("Descriptor", true, true);
                }
            }
        }

        public ConversionFlag ConversionFlag
        {
            get 
            {
                return _conversionFlag;
            }
            set
            {
                if (_conversionFlag != value)
                {
                    _conversionFlag = value;
                    this.RaisePropertyChanged("ConversionFlag", true, true);
                }
            } 
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (_comment != value) 
                {
                    _comment = value;
                    this.RaisePropertyChanged("Comment", true, true);
                }            
            }
        }

        public string Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                if (_symbol != value)
                {
                    _symbol = value;
                    this.RaisePropertyChanged("Symbol", true, true);
                }            
            }
        }

        public string ComparisonExpression
        {
            get
            {
                return _comparisonExpression;
            }
            set
            {
                if (_comparisonExpression != value)
                {
                    _comparisonExpression = value;
                    this.RaisePropertyChanged("ComparisonExpression", true, true);
                }            
            }
        }

        public string OperationExpression
        {
            get
            {
                return _operationExpression;
            }
            set
            {
                if (_operationExpression != value)
                {
                    _operationExpression = value;
                    this.RaisePropertyChanged("OperationExpression", true, true);
                }            
            }
        }

        public string ForExpression
        {
            get
            {
                return _forExpression;
            }
            set
            {
                if (_forExpression != value)
                {
                    _forExpression = value;
                    this.RaisePropertyChanged("ForExpression", true, true);
                }
            }
        }

        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                if (_row != value)
                {
                    _row = value;
                    this.RaisePropertyChanged("Row", true, true);
                }            
            }
        }

        public int Column
        {
            get
            {
                return _column;
            }
            set
            {
                if (_column != value)
                {
                    _column = value;
                    this.RaisePropertyChanged("Column", true, true);
                }            
            }
        }

        public Connections ChosenConnection
        {
            get
            {
                return _chosenConnection;
            }
            set
            {
                if (_chosenConnection != value)
                {
                    _chosenConnection = value;
                    this.RaisePropertyChanged("ChosenConnection", true, true);
                }            
            }
        }

        /// <summary>
        /// Left out of XML because it is computed entirely from the stored element type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsFinalElement
        {
            get
            {

                // True for exactly sixteen types: the coils, jumps and end types, Operation, both
                // Grafcet step coils, Then, EndIf, EndFor and InitIndexedUdfbInstance. None and
                // every contact or line type give false.
                return _elementType == ProgramElementTypes.ResetCoil ||
                    _elementType == ProgramElementTypes.SetCoil ||
                    _elementType == ProgramElementTypes.NegativeCoil ||

                    _elementType == ProgramElementTypes.JumpCn ||
                    _elementType == ProgramElementTypes.Jump ||
                    _elementType == ProgramElementTypes.EndCn ||
                    _elementType == ProgramElementTypes.End ||

                    _elementType == ProgramElementTypes.Coil ||
                    _elementType == ProgramElementTypes.Operation ||

                    _elementType == ProgramElementTypes.GrafcetStepActivationCoil ||
                    _elementType == ProgramElementTypes.GrafcetStepDeactivationCoil ||

                    _elementType == ProgramElementTypes.EndT ||

                    _elementType == ProgramElementTypes.Then ||
                    _elementType == ProgramElementTypes.EndIf ||
                    _elementType == ProgramElementTypes.EndFor ||

                    _elementType == ProgramElementTypes.InitIndexedUdfbInstance;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts at row 0, column 0 with type None and no connection. The element name is "NONE",
        /// the upper-cased name of the None member. Fields are set directly, so construction raises
        /// no changes.
        /// </summary>
        public LadderEntity()
            : base()
        {
            _row = 0;
            _column = 0;
            _isAutoCreated = false;
            _elementType = ProgramElementTypes.None;
            _elementName = ProgramElementTypes.None.ToString().ToUpperInvariant();
            _chosenConnection = Connections.None;
        }

        /// <summary>
        /// Copies every field straight from the source, including the private auto-created flag,
        /// and passes ladderGuid to the base constructor. The type is taken as stored, so no
        /// normalization or default connection applies here. A null source throws on the first
        /// property read.
        /// </summary>
        public LadderEntity(LadderEntity ladderEntity, Guid? ladderGuid)
            : base(ladderGuid)
        {
            this._column = ladderEntity.Column;
            this._row = ladderEntity.Row;
            _comment = ladderEntity.Comment;
            this._elementType = ladderEntity.ElementType; 
            this._elementName = ladderEntity.ElementName;
            this._isAutoCreated = ladderEntity._isAutoCreated;
            this._descriptor = ladderEntity.Descriptor;
            this._symbol = ladderEntity.Symbol;
            this._comparisonExpression = ladderEntity.ComparisonExpression;
            this._operationExpression = ladderEntity.OperationExpression;
            this._forExpression = ladderEntity.ForExpression;
            this._chosenConnection = ladderEntity.ChosenConnection;
            this._conversionFlag = ladderEntity.ConversionFlag;
        }

        /// <summary>
        /// The object initializer runs its assignments in order. ElementType uses the setter, and
        /// on the new entity the connection is still None, so a type such as Coil first sets
        /// ChosenConnection to Left and raises changes. The later _chosenConnection assignment then
        /// overwrites that with the source's connection. SetDeepClean runs on the copy after those
        /// notifications have fired.
        /// </summary>
        public LadderEntity Clone()
        {
            var ladderClone = new LadderEntity
            {
                _column = _column,
                _row = _row,
                _comment = _comment,
                ElementType = _elementType,
                _elementName = _elementName,
                _isAutoCreated = _isAutoCreated,
                _descriptor = _descriptor,
                _symbol = _symbol,
                _comparisonExpression = _comparisonExpression,
                _operationExpression = _operationExpression,
                _forExpression = _forExpression,
                _chosenConnection = _chosenConnection,
                _conversionFlag = _conversionFlag
            };
            ladderClone.SetDeepClean();
            return ladderClone;
        }


        #endregion

        #region Method

        /// <summary>
        /// Writes type, position and connection, then at most one text part, picked in priority
        /// order. That part is the descriptor plus ForExpression when a for-expression is present,
        /// otherwise the descriptor, the comparison expression or the operation expression. For
        /// example, a Coil at row 2, column 5 with Left and descriptor %Q0.0 gives "Coil (2,5) Left
        /// %Q0.0  - id:" followed by the id.
        /// </summary>
        public override string ToString()
        {
            var typeString = new StringBuilder();

            typeString.Append(string.Format(CultureInfo.CurrentCulture,
                                   "{0} ({1},{2}) {3} ", _elementType, _row, _column, _chosenConnection));
            if (!string.IsNullOrEmpty(_forExpression))
                typeString.Append(_descriptor + " " + _forExpression);
            else if (!string.IsNullOrEmpty(_descriptor))
                typeString.Append(_descriptor + " ");
            else if (!string.IsNullOrEmpty(_comparisonExpression))
                typeString.Append(_comparisonExpression + " ");
            else if (!string.IsNullOrEmpty(_operationExpression))
                typeString.Append(_operationExpression + " ");

            typeString.Append(" - id:").Append(Id);

            return typeString.ToString();
        }

        /// <summary>
        /// No child entities exist here, so this and the three methods below act only on this
        /// entity's own flags.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        /// <summary>
        /// <see cref="BaseEntity.Load"/>.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            // Nothing to do
        }

        /// <summary>
        /// Compares position, descriptor, element name, type and the three expressions, with
        /// ordinal string equality. Comment, Symbol, ConversionFlag and the auto-created flag are
        /// never compared, and ChosenConnection only when strict is true. A null argument gives
        /// false. This is a separate overload, not an override of object.Equals.
        /// </summary>
        public bool Equals(LadderEntity ladderEntity, bool strict=false)
        {
            return ladderEntity != null &&
                Row == ladderEntity.Row && Column == ladderEntity.Column &&
                Descriptor == ladderEntity.Descriptor && ElementName == ladderEntity.ElementName &&
                ElementType == ladderEntity.ElementType &&
                ComparisonExpression == ladderEntity.ComparisonExpression &&
                OperationExpression == ladderEntity.OperationExpression &&
                ForExpression == ladderEntity.ForExpression &&
                (!strict || (strict && ChosenConnection == ladderEntity.ChosenConnection));
        }
        #endregion
    }
}
