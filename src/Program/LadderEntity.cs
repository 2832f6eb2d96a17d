/*
 * Models one cell of a ladder diagram: an element type placed at a row and column, with a chosen
 * connection, descriptor, symbol, comment, and comparison or operation expressions. Every property
 * setter raises PropertyChanged only when the incoming value differs from the stored one. The
 * ElementType setter also maps several variants to plain forms and gives connectable elements a
 * default left connection. The copy constructor and Clone duplicate all fields, and Clone ends
 * with SetDeepClean. The dirty-tracking overrides map straight onto the base flags because the
 * entity owns no children.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    [Serializable]
    public class LadderEntity : EntityId
    {
        #region Fields

        /// <summary>
        /// Assigned only through the ElementType setter, the None default or another instance's
        /// ElementType, so it holds the mapped form rather than the five variants the setter maps
        /// away.
        /// </summary>
        private ProgramElementTypes _elementType;
        private int _row;
        private int _column;
        private Connections _chosenConnection;

        private bool _isAutoCreated;

        private string _descriptor;        
        private string _comment;       
        private string _symbol;        
        private string _comparisonExpression;        
        private string _operationExpression;

        private ConversionFlag _conversionFlag;

        #endregion

        #region Properties
      
        public ProgramElementTypes ElementType
        {
            get
            {
                return _elementType;

            }
            set
            {
                // The raw value is compared before mapping, so assigning NormalContactNoBranch
                // while NormalContact is stored still enters this block, stores NormalContact
                // again and raises ElementType.
                if (_elementType != value)
                {
                    // Maps each NoBranch contact or edge variant to its plain form and
                    // AbsolutVerticalLine to VerticalLine; every other type is stored as given.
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
                    RaisePropertyChanged("ElementType");

                    // Gives the element a Left connection when it has none, unless it is a
                    // VerticalLine, Line or None; going through the ChosenConnection setter raises
                    // that notification too. Example: a new entity set to Coil ends with
                    // ChosenConnection Left, while one set to Line keeps None.
                    if ((_chosenConnection == Connections.None)
                        && (_elementType != ProgramElementTypes.VerticalLine)
                        && (_elementType != ProgramElementTypes.Line)
                        && (_elementType != ProgramElementTypes.None))
                    {
                        ChosenConnection = Connections.Left;
                    }
                }
            }
        }


        /// <summary>
        /// As with every setter here, strings compare by value, so reassigning equal text raises
        /// nothing.
        /// </summary>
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
                    RaisePropertyChanged("Descriptor");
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
                    RaisePropertyChanged("ConversionFlag");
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
                    RaisePropertyChanged("Comment");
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
                    RaisePropertyChanged("Symbol");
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
                    RaisePropertyChanged("ComparisonExpression");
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
                    RaisePropertyChanged("OperationExpression");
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
                    RaisePropertyChanged("Row");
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
                    RaisePropertyChanged("Column");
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
                    RaisePropertyChanged("ChosenConnection");
                }
            }
        }

        /// <summary>
        /// Computed from the element type and excluded from XML serialization. It is true for the
        /// twelve listed kinds: the coils, jumps, ends, Operation, the two grafcet step coils and
        /// EndT.
        /// </summary>
        [XmlIgnore]
        public bool IsFinalElement
        {
            get
            {
                return _elementType == ProgramElementTypes.ResetCoil
                        || _elementType == ProgramElementTypes.SetCoil
                        || _elementType == ProgramElementTypes.NegativeCoil
                        || _elementType == ProgramElementTypes.JumpCn
                        || _elementType == ProgramElementTypes.Jump
                        || _elementType == ProgramElementTypes.EndCn
                        || _elementType == ProgramElementTypes.End
                        || _elementType == ProgramElementTypes.Coil
                        || _elementType == ProgramElementTypes.Operation
                        || _elementType == ProgramElementTypes.GrafcetStepActivationCoil
                        || _elementType == ProgramElementTypes.GrafcetStepDeactivationCoil
                        || _elementType == ProgramElementTypes.EndT;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Starts at row 0, column 0 with type None and no connection; the string fields stay null
        /// and the conversion flag keeps the enum's zero value.
        /// </summary>
        public LadderEntity()
            : base()
        {
            _row = 0;
            _column = 0;
            _isAutoCreated = false;
            _elementType = ProgramElementTypes.None;
            
            _chosenConnection = Connections.None;
        }

        /// <summary>
        /// Copies every field directly instead of through the setters, so no notification is raised
        /// and the default-connection rule in ElementType does not run. The guid goes to the base
        /// constructor; RungEntity passes either the source's own Id or null. A null source throws
        /// when its first property is read.
        /// </summary>
        public LadderEntity(LadderEntity ladderEntity, Guid? ladderGuid)
            : base(ladderGuid)
        {
            _column = ladderEntity.Column;
            _row = ladderEntity.Row;
            _comment = ladderEntity.Comment;
            _elementType = ladderEntity.ElementType;
            _isAutoCreated = ladderEntity._isAutoCreated;
            _descriptor = ladderEntity.Descriptor;
            _symbol = ladderEntity.Symbol;
            _comparisonExpression = ladderEntity.ComparisonExpression;
            _operationExpression = ladderEntity.OperationExpression;
            
            _chosenConnection = ladderEntity.ChosenConnection;
            _conversionFlag = ladderEntity.ConversionFlag;

            
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds the copy through the parameterless constructor, so no guid is passed. Only
        /// ElementType goes through its setter; if that assigns a default Left connection, the
        /// later _chosenConnection initializer overwrites it with the source's value, since object
        /// initializers run in written order.
        /// </summary>
        public LadderEntity Clone()
        {
            var clone = new LadderEntity
            {              
                _column = _column,
                _row = _row,
                _comment = _comment,
                ElementType = _elementType,
                _isAutoCreated = _isAutoCreated,
                _descriptor = _descriptor,
                _symbol = _symbol,
                _comparisonExpression = _comparisonExpression,
                _operationExpression = _operationExpression,
                _chosenConnection = _chosenConnection,
                _conversionFlag = _conversionFlag                
            };

            // Runs after the initializer, whose ElementType assignment raised change
            // notifications, so the clone starts from the state SetClean sets.
            clone.SetDeepClean();
            return clone;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // Uses the current culture for the numbers. For example, a Coil at row 2, column 3
            // with a Left connection and descriptor X gives "Coil (2,3) Left X  - id:" followed by
            // Id; the doubled space is the trailing space plus " - id:".
            sb.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} ({1},{2}) {3} ",
                _elementType, _row, _column, _chosenConnection));
            // Only the first non-empty of descriptor, comparison expression and operation
            // expression is shown, in that order.
            if (!string.IsNullOrEmpty(_descriptor))
            {
                sb.Append(_descriptor + " ");                
            }
            else if (!string.IsNullOrEmpty(_comparisonExpression))
            {
                sb.Append(_comparisonExpression + " ");
            }
            else if (!string.IsNullOrEmpty(_operationExpression))
            {
                sb.Append(_operationExpression + " ");
            }            
            sb.Append(" - id:").Append(Id);
            return sb.ToString();
        }

        /// <summary>
        /// With no child entities, each deep variant below just forwards to the base's own flag or
        /// clean method.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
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
            SetLocalClean();
        }
        public override void Load(BaseEntity source)
        {
        }
        #endregion
    }
}
