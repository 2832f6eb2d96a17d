/*
 * Extends an IL/ladder POU with an observable list of typed objects (return value, parameters,
 * variables) plus a description, password, encrypted text, lock flag and depth. The copy
 * constructor rebuilds each object as a fresh Word, Double or Float instance chosen by its
 * compiled type. Dirty and clean checks combine the base result with every object in the list.
 * Addresses are recomputed from list order and per-type counters whenever
 * RaiseUserFunctionObjectsChanged runs, including when UpdatePouIndex sees a new index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    [Serializable]
    public class UserFunctionPou : IlLadderPou
    {
        #region Properties
        /// <summary>
        /// Gets the user function object
        /// </summary>
        /// <value>
        /// The user function objects.
        /// </value>
        public ObservableCollection<UserFunctionObject> UserFunctionObjects
        {
            get
            {
                return _userFunctionObjects;
            }
        }
        /// <summary>
        /// Gets the return value object
        /// </summary>
        /// <value>
        /// The return value.
        /// </value>
        public UserFunctionObject ReturnValue
        {
            get
            {
                // Returns the first object typed as ReturnValue, or null when the list holds none;
                // any later ReturnValue entries are ignored.
                return _userFunctionObjects.FirstOrDefault(o => o.Type == UserFunctionObjectType.ReturnValue);
            }
        }
        /// <summary>
        /// Gets the parameters objects.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public IEnumerable<UserFunctionObject> Parameters
        {
            get
            {
                // The query is deferred, so each enumeration reflects the list as it is at that
                // moment, not when the property was read.
                return _userFunctionObjects.Where(o => o.Type == UserFunctionObjectType.Parameter);
            }
        }
        /// <summary>
        /// Gets the Variable objects.
        /// </summary>
        /// <value>
        /// The variables.
        /// </value>
        public IEnumerable<UserFunctionObject> Variables
        {
            get
            {
                return _userFunctionObjects.Where(o => o.Type == UserFunctionObjectType.Variable);
            }
        }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get { return _description; }
            set
            {
                // Notifies only on a real change, so assigning the same text raises no event.
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is protected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is protected; otherwise, <c>false</c>.
        /// </value>
        public bool IsProtected
        {
            // Protection is derived from the password alone: null or empty means unprotected,
            // which is why the Password setter also raises IsProtected.
            get { return !string.IsNullOrEmpty(_password); }
        }
        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged("Password");
                    RaisePropertyChanged("IsProtected");
                }
            }
        }
        /// <summary>
        /// Gets or sets the crypted.
        /// </summary>
        /// <value>
        /// The crypted.
        /// </value>
        public string Crypted
        {
            get { return _crypted; }
            set
            {
                if (_crypted != value)
                {
                    _crypted = value;
                    RaisePropertyChanged("Crypted");
                }
            }
        }
        /// <summary>
        /// Is model unlock or not
        /// </summary>
        public bool IsUnlocked
        {
            get { return _isUnlocked; }
        }
        /// <summary>
        /// The setter raises no change notification; callers that need to know whether the value
        /// changed use SetDepth.
        /// </summary>
        public override int Depth
        {
            get
            {
                return _depth;
            }
            set
            {
                _depth = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Chains to the name constructor, which sets the lock flag to unlocked, then overrides it,
        /// so a parameterless instance starts locked while a named one starts unlocked.
        /// </summary>
        public UserFunctionPou()
            : this(String.Empty)
        {
            _isUnlocked = false;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFunctionPou"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public UserFunctionPou(string name)
            : base(name)
        {
            // New functions start at depth 2 unless later changed through Depth or SetDepth.
            _depth = 2;
            _userFunctionObjects = new ObservableCollection<UserFunctionObject>();
            _isUnlocked = true;
            // Going through the setter raises a Description change, because the field starts null
            // and differs from the empty string.
            Description = string.Empty;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFunctionPou"/> class.
        /// </summary>
        /// <param name="userDefinePou">The user define pou.</param>
        public UserFunctionPou(UserFunctionPou userDefinePou)
            : this(userDefinePou, null)
        { }
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFunctionPou"/> class.
        /// </summary>
        /// <param name="userDefinePou">The user define pou.</param>
        /// <param name="idRestored">The id Restored.</param>
        public UserFunctionPou(UserFunctionPou userDefinePou, Guid? idRestored)
            : base(userDefinePou, idRestored)
        {
            _userFunctionObjects = new ObservableCollection<UserFunctionObject>();
            _depth = userDefinePou.Depth;
            foreach (UserFunctionObject obj in userDefinePou.UserFunctionObjects)
            {
                // An object whose compiled type is not Word, Double or Float matches no case and
                // is left out of the copy.
                switch (obj.CompiledType)
                {
                    case UserFunctionObjectCompiledType.Word:
                        // Only Address, Index, DisplayedAddress and Type are carried into the new
                        // object; any other state on the source object is not copied here.
                        _userFunctionObjects.Add(new UserFunctionWordObject { Address = obj.Address, Index = obj.Index, DisplayedAddress = obj.DisplayedAddress, Type = obj.Type });
                        break;
                    case UserFunctionObjectCompiledType.Double:
                        _userFunctionObjects.Add(new UserFunctionDoubleObject { Address = obj.Address, Index = obj.Index, DisplayedAddress = obj.DisplayedAddress, Type = obj.Type });
                        break;
                    case UserFunctionObjectCompiledType.Float:
                        _userFunctionObjects.Add(new UserFunctionFloatObject { Address = obj.Address, Index = obj.Index, DisplayedAddress = obj.DisplayedAddress, Type = obj.Type });
                        break;
                }
            }
            // Lock state, password and encrypted text are written straight to the fields, so no
            // change notifications fire during construction.
            _isUnlocked = userDefinePou.IsUnlocked;
            _password = userDefinePou.Password;
            _crypted = userDefinePou.Crypted;

            Description = userDefinePou.Description;
        }
        #endregion

        #region Public methods

        public override void SetDeepClean()
        {
            // Cleans the base state first, then each object in the list, so no object is left
            // dirty.
            base.SetDeepClean();
            foreach (UserFunctionObject item in UserFunctionObjects)
            {
                item.SetDeepClean();
            }
        }

        public override bool IsDeepDirty()
        {
            // Short-circuits: the object list is scanned only when neither the base nor this
            // instance's own Dirty flag is set.
            return base.IsDeepDirty() || Dirty || UserFunctionObjects.Any(e => e.IsDeepDirty());
        }

        public override bool IsLocalDeepDirty()
        {
            // Returns true at once when the base or LocalDirty reports a change; otherwise the
            // answer depends on whether any object is locally dirty.
            if (!base.IsLocalDeepDirty() && !LocalDirty)
            {
                return UserFunctionObjects.Any(e => e.IsLocalDeepDirty());
            }
            return true;
        }

        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            foreach (UserFunctionObject item in UserFunctionObjects)
            {
                item.SetLocalDeepClean();
            }
        }
        /// <summary>
        /// Loads the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // Base fields load first; the fields below are only loaded when the source is a
            // UserFunctionPou. Crypted, depth and lock state are not taken from the source, and
            // addresses are not recomputed here.
            base.Load(source);
            UserFunctionPou udfpou = source as UserFunctionPou;
            if (udfpou != null)
            {
                Description = udfpou.Description;
                // Using the setter raises both Password and IsProtected notifications when the
                // value differs.
                Password = udfpou.Password;
                // The list is cleared before adding, so the result holds exactly the source's
                // objects in the same order.
                UserFunctionObjects.Clear();
                UserFunctionObjects.AddRange(udfpou.UserFunctionObjects);
            }
        }
        /// <summary>
        /// Clone this instance as an object
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Clones through the copy constructor with no restored id, so the same per-type object
            // rebuilding applies.
            return new UserFunctionPou(this, null);
        }
        /// <summary>
        /// To Unlock pou function 
        /// </summary>
        public void Unlock()
        {
            _isUnlocked = true;
            RaisePropertyChanged("IsUnlocked");
        }
        /// <summary>
        /// To Lock pou function 
        /// </summary>
        public void Lock()
        {
            _isUnlocked = false;
            RaisePropertyChanged("IsUnlocked");
        }

        public void RaiseUserFunctionObjectsChanged()
        {
            // Addresses are recomputed before the notification, so listeners read the updated
            // values.
            ComputeInternalAddress();
            RaisePropertyChanged("UserFunctionObjects", false, false);
        }

        public override void UpdatePouIndex(int pouIndex)
        {
            // Does nothing when the index is unchanged, avoiding needless address recomputation
            // and events.
            if (_pouIndex != pouIndex)
            {
                _pouIndex = pouIndex;
                RaiseUserFunctionObjectsChanged();
                RaisePropertyChanged("PouIndex");
            }
        }
        #endregion

        #region Protected methods

        protected virtual void ComputeInternalAddress()
        {
            UserFunctionBlock.UserFunctionBlockPou udfbPou = this as UserFunctionBlock.UserFunctionBlockPou;
            // A user function block uses its own UdfbPouIndex for addressing; every other instance
            // uses PouIndex.
            int pouIndexForComputation = (udfbPou != null) ? udfbPou.UdfbPouIndex : PouIndex;
            // Starts a zero counter for every enum value so the lookups below always find a key.
            var udfIndexByType = Enum.GetValues(typeof(UserFunctionObjectType)).OfType<UserFunctionObjectType>().ToDictionary(type => type, count => 0);
            for (int i = 0; i < _userFunctionObjects.Count; i++)
            {
                var variable = _userFunctionObjects[i];
                // Index is the position in the whole list, while the address uses the per-type
                // ordinal: for [Parameter, Variable, Parameter] the indexes are 0, 1, 2 and the
                // ordinals are 0, 0, 1.
                variable.Index = i;
                variable.Address = UserFunctionObject.GetUdfAddress(pouIndexForComputation, variable.Type, variable.CompiledType, udfIndexByType[variable.Type]);
                // An existing displayed address is kept even if reordering changes the ordinal;
                // only empty ones are filled in.
                if (string.IsNullOrEmpty(variable.DisplayedAddress))
                {
                    variable.DisplayedAddress = UserFunctionObject.GetDisplayedAddress(variable.Type, udfIndexByType[variable.Type]);
                }
                // Increments after use, so the first object of each type gets ordinal 0.
                udfIndexByType[variable.Type]++;
            }
        }

        /// <summary>
        /// Set Depth
        /// </summary>
        /// <param name="depth">Value</param>
        public override bool SetDepth(int depth)
        {
            // Returns true only when the value actually changed: with depth 2, SetDepth(3) returns
            // true and SetDepth(2) returns false.
            var oldDepth = Depth;
            Depth = depth;

            return oldDepth != Depth;
        }

        #endregion

        #region  Fields
        /// <summary>
        /// Protected so derived POUs share the same list that ComputeInternalAddress numbers and
        /// the dirty checks scan.
        /// </summary>
        protected ObservableCollection<UserFunctionObject> _userFunctionObjects;
        private string _description;
        /// <summary>
        /// Changed only by the constructors, Lock and Unlock; Lock and Unlock raise IsUnlocked.
        /// </summary>
        private bool _isUnlocked;
        private string _password;
        /// <summary>
        /// Stored and copied as given; no code here reads or derives anything from it.
        /// </summary>
        private string _crypted;
        private int _depth;
        #endregion
    }
}
