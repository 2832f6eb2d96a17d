using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Exceptions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    [Serializable]
    public abstract class BasePlcObject : BaseEntity, IDisposable, ICloneable
    {
        /// <summary>
        /// The same collection is kept for the object's whole life. ReplaceUsages refills it rather
        /// than swapping it, so the CollectionChanged handler stays attached.
        /// </summary>
        private readonly ObservableCollection<String> _usages;
        private int _index;
        private bool _eqused;
        private String _address;
        private String _symbol = String.Empty;
        private String _comment = String.Empty;
        private bool _hasSymbolError;
        private bool _onlyAddSymbolAndComment;

        /// <summary>
        /// Kept out of binary serialization so that subscribers are not serialized with the object.
        /// </summary>
        [NonSerialized]
        private EventHandler _disposed;
        [NonSerialized]
        private EventHandler<ValueStatusEventArgs> _valueStatusChanged; 

        /// <summary>
        /// constructor
        /// </summary>
        protected BasePlcObject()
        {
            _usages = new ObservableCollection<String>();
            _usages.CollectionChanged += UsagesOnCollectionChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePlcObject"/> class.
        /// </summary>
        /// <param name="toClone">To clone.</param>
        protected BasePlcObject(BasePlcObject toClone)
        {
            // The usages are deep copied so that the copy and the source never share one list. The
            // handler is attached to the new collection, and event subscribers are not carried
            // over.
            _usages = DeepCopyHelper.DeepCopy(toClone._usages);
            _usages.CollectionChanged += UsagesOnCollectionChanged;
            _index = toClone._index;
            _eqused = toClone._eqused;
            _address = toClone._address;
            _symbol = toClone._symbol;
            _comment = toClone._comment;
            _hasSymbolError = toClone._hasSymbolError;
            _onlyAddSymbolAndComment = toClone._onlyAddSymbolAndComment;
        }

        public event EventHandler Disposed
        {
            add { _disposed += value; }
            remove { _disposed -= value; }
        }

        /// <summary>
        /// Occurs when [value status changed].
        /// </summary>
        public event EventHandler<ValueStatusEventArgs> ValueStatusChanged
        {
            add { _valueStatusChanged += value; }
            remove { _valueStatusChanged -= value; }
        }

        /// <summary>
        /// Get and set the address
        /// </summary>
        [DefaultValue("")]
        public String Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    RaisePropertyChanged("Address");
                }
            }
        }

        /// <summary>
        /// Get and set the index
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                // Raises a change even when the value is unchanged.
                _index = value;
                RaisePropertyChanged("Index");
            }
        }

        /// <summary>
        /// Gets a boolean which represent if an object is currently used in the project.
        /// </summary>
        /// <value>True if the object is used, false otherwise.</value>
        [XmlIgnore]
        public bool Used
        {
            get
            {
                // The filtering usage alone does not count as a use. Examples: {} gives false,
                // {Filtering} gives false, {X} gives true, and {Filtering, X} gives true.
                return _usages.Count > 1 
                      || ( _usages.Count > 0 && !_usages.Contains( LocalizationResources.FilteringUsage ) );
            }
        }

        /// <summary>
        /// True if this firmware variable is used inside an EQ_Convert structure.
        /// No scenario uses a false value here, it is always set to true by the CodeGenerator.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(false)]
        public bool EqUsed
        {
            get { return _eqused; }

            protected set
            {
                if (_eqused != value)
                {
                    _eqused = value;
                    RaisePropertyChanged("EqUsed", false);
                }
            }
        }

        /// <summary>
        /// Symbol
        /// </summary>
        [DefaultValue("")]
        public String Symbol
        {
            get { return _symbol; }
            set
            {
                if (_symbol != value)
                {
                    _symbol = value;
                    RaisePropertyChanged("Symbol");
                }
            }
        }

        /// <summary>
        /// Comment
        /// </summary>
        [DefaultValue("")]
        public String Comment
        {
            get { return _comment; }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    RaisePropertyChanged("Comment");
                }
            }
        }

        /// <summary>
        /// used to flags the validity of the symbol
        /// </summary>
        [XmlIgnore]
        public bool HasSymbolError
        {
            get { return _hasSymbolError; }
            set
            {
                _hasSymbolError = value;
                RaisePropertyChanged("HasSymbolError", false);
            }
        }

        /// <summary>
        /// Usages : tells this firmware variable is used in the IEC application (normally set from compiled app)
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<String> Usages
        {
            get { return _usages; }
        }

        [XmlIgnore]
        public UInt32? NonMonitorableValue
        {
            // Always reads null, and writes are discarded.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets a boolean which says that an entity is declared.
        /// </summary>
        /// <value>True if this object is declared, else otherwise.</value>
        public virtual bool IsAllocated
        {
            get { return _usages.Count > 0; }
        }

        public void RaiseCustomSymbolChanged()
        {
            RaisePropertyChanged("CustomSymbol");
        }

        public void AddUsage( String usage )
        {
            // Duplicates are ignored. The Add also raises "Usages" through
            // UsagesOnCollectionChanged.
            if ( _usages.Contains( usage ) ) return;
            _usages.Add( usage );
            RaisePropertyChanged( "Usages" );

            // If the Filtering usage was not present and is being added or if it is not in the list and we add something else, fire Used property changed as it has just become used
            if ( ( _usages.Count == 2 && _usages.Contains( LocalizationResources.FilteringUsage ) )
                || ( _usages.Count == 1 && !_usages.Contains( LocalizationResources.FilteringUsage ) ) )
            {
                RaisePropertyChanged( "Used" );
            }            

            // If the only usage added has been added, fire IsAllocated as it has just become declared
            if ( _usages.Count == 1 )
            {
                RaisePropertyChanged( "IsAllocated" );
            }
        }

        public void RemoveUsage( String usage )
        {
            if ( !_usages.Contains( usage ) ) return;
            _usages.Remove( usage );
            RaisePropertyChanged( "Usages" );

            // We remove the filtering usage and the filtering usage stay, or we remove the last usage: the property may have change
            if ( _usages.Count == 0 || ( _usages.Count == 1 && _usages.Contains( LocalizationResources.FilteringUsage ) ) )
            {
                RaisePropertyChanged( "Used" );
            }

            // If the last usage has been removed, fire IsAllocated property changed as it has just became not used
            if ( _usages.Any() == false )
            {
                RaisePropertyChanged( "IsAllocated" );
            }
        }

        public void Dispose()
        {
      		Dispose( true );
            GC.SuppressFinalize( this );
        }

        protected virtual void Dispose( bool disposing )
        {
            // Order matters here. Symbols are dissociated by address first, then Disposed is
            // raised while the usages are still present, and only then is the list cleared.
            SoMachineBasicContext.Instance.PlcObjects.DissociateAllSymbolAndComment( _address );

            if ( _disposed != null )
            {
                _disposed( this, EventArgs.Empty );
            }
            // The Clear runs before the handler is detached, so it still raises a final "Usages"
            // change.
            _usages.Clear();
            _usages.CollectionChanged -= UsagesOnCollectionChanged;
        }

        public abstract bool IsConfigurationByDefault();

        public bool IsObjectByDefault()
        {
            return AreSymbolAndCommentByDefault() && IsConfigurationByDefault();
        }

        /// <summary>
        /// Returns true and marks the object for full storage when its symbol, comment or
        /// configuration differ from the defaults. The flag is left untouched when it returns
        /// false.
        /// </summary>
        public bool SetObjectInMetadata()
        {
            if (!IsObjectByDefault())
                {
                _onlyAddSymbolAndComment = false;
                return true;
            }
            return false;
        }

        public bool IsObjectByDefaultLevel1()
        {
            return AreSymbolAndCommentByDefault() && IsConfigurationByDefaultLevel1();
        }

        public bool SetObjectLevel1InMetadata()
        {
            if (!IsObjectByDefaultLevel1())
            {
                _onlyAddSymbolAndComment = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// By default level 1 uses the same test as IsConfigurationByDefault. Subclasses can
        /// override it to compare fewer settings.
        /// </summary>
        public virtual bool IsConfigurationByDefaultLevel1()
        {
            return IsConfigurationByDefault();
        }

        public abstract void RestoreFromMetadatas(BasePlcObject metadatas);

        public bool AreSymbolAndCommentByDefault()
        {
            // A null and an empty string both count as default.
            return String.IsNullOrEmpty(Symbol) && String.IsNullOrEmpty(Comment);
        }

        /// <summary>
        /// Marks the object so that only its symbol and comment are stored. If both this and
        /// SetObjectInMetadata return true, whichever is called last sets the flag.
        /// </summary>
        public bool SetSymbolAndCommentInMetadata()
        {
            if (!AreSymbolAndCommentByDefault())
            {
                _onlyAddSymbolAndComment = true;
                return true;
            }
            return false;
        }

        public bool OnlyAddSymbolAndComment()
        {
            return _onlyAddSymbolAndComment;
        }

        /// <summary>
        /// This follows the ShouldSerializeX pattern: Usages is written only when Used is true, so
        /// an empty list, or one holding only the filtering usage, is left out.
        /// </summary>
        public bool ShouldSerializeUsages()
        {
            return Used;
        }

        public abstract object Clone();

        /// <summary>
        /// Loads the SymbolAndComment
        /// </summary>
        /// <param name="basePlcObject">The object to copy the symbol and comment from.</param>
        public void LoadSymbolAndComment(BasePlcObject basePlcObject)
        {
            Symbol = basePlcObject.Symbol;
            Comment = basePlcObject.Comment;
        }

        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        protected virtual void Load(BasePlcObject source)
        {
            LoadSymbolAndComment(source);
            Index = source.Index;
            Address = source.Address;
            HasSymbolError = source.HasSymbolError;
        }

        public void NotifyInvalidValue( String descriptor )
        {
            // Does nothing when there are no subscribers. NotifyValidValue behaves the same way.
            if ( _valueStatusChanged != null )
            {
                _valueStatusChanged( this, new ValueStatusEventArgs( descriptor, false ) );
            }
        }

        public void NotifyValidValue( String descriptor )
        {
            if ( _valueStatusChanged != null )
            {
                _valueStatusChanged( this, new ValueStatusEventArgs( descriptor, true ) );
            }
        }

        private void UsagesOnCollectionChanged( Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
        {
            RaisePropertyChanged( "Usages" );
        }

        public void ReplaceUsages(ObservableCollection<String> newUsages)
        {
            // The copy is taken before the Clear, so passing this object's own Usages still works.
            // Duplicates in newUsages are kept, unlike in AddUsage.
            ObservableCollection<string> tmpUsages = DeepCopyHelper.DeepCopy( newUsages );
            _usages.Clear();
            foreach ( string tmpUsage in tmpUsages )
            {
                _usages.Add( tmpUsage );
            }
        }

    }
}
