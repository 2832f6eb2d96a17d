/*
 * Base for user function block inputs and outputs: it holds a UserFunctionObject, a name and a bit
 * index, and builds IL bit references from them. The Main names use the object's Address or
 * CompiledAddress with bit Index, and the Minor names use the same word with bit Index plus 8.
 * Setters raise change notifications for the names derived from them, and Load copies the three
 * stored values from another instance through those setters.
 */
using System;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock
{
    /// <summary>
    /// Defines the object representing an user function block input or output element.
    /// </summary>
    [Serializable]
    public abstract class UserDefineFunctionBlockIo : BaseEntity
    {
        #region Properties

        #region Data

        public UserFunctionObject UserFunctionObject
        {
            get { return _userFunctionObject; }
            set
            {
                if (_userFunctionObject != value)
                {
                    _userFunctionObject = value;
                    // MainIoName and MinorIoName are built from this object's Address, so bindings
                    // on them are told to refresh as well.
                    RaisePropertyChanged("UserFunctionObject", true, true);
                    RaisePropertyChanged("MainIoName", true, true);
                    RaisePropertyChanged("MinorIoName", true, true);
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name", true, true);
                }
            }
        }

        /// <summary>
        /// Index in function word (0 to 15)
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    // The stored value comes from GetIndexInFunctionWord, not the raw value; the
                    // constructor stores its index argument unchanged.
                    _index = InputOutputObjectHelper.GetIndexInFunctionWord(value);
                    RaisePropertyChanged("Index", true, true);
                    // Both bit names include Index, so they are refreshed along with it.
                    RaisePropertyChanged("MainIoName", true, true);
                    RaisePropertyChanged("MinorIoName", true, true);
                }
            }
        }

        /// <summary>
        /// Main object in IL format
        /// </summary>
        [XmlIgnore]
        public string MainIoName
        {
            // Requires UserFunctionObject to be set, or reading this throws. With Index 2 this
            // gives "<Address>:X2".
            get { return string.Format("{0}:X{1}", UserFunctionObject.Address, Index); }
        }

        /// <summary>
        /// Minor object in IL format
        /// </summary>
        [XmlIgnore]
        public string MinorIoName
        {
            // The Minor bit sits eight bits above the Main one: with Index 2 this gives
            // "<Address>:X10".
            get { return string.Format("{0}:X{1}", UserFunctionObject.Address, Index + 8); }
        }

        /// <summary>
        /// Compiled Main object in IL format
        /// </summary>
        [XmlIgnore]
        public string MainCompiledIoName
        {
            get { return string.Format("{0}:X{1}", UserFunctionObject.CompiledAddress, Index); }
        }

        /// <summary>
        /// Compiled Minor object in IL format
        /// </summary>
        [XmlIgnore]
        public string MinorCompiledIoName
        {
            get { return string.Format("{0}:X{1}", UserFunctionObject.CompiledAddress, Index + 8); }
        }

        #endregion

        #endregion

        #region Fields
        private UserFunctionObject _userFunctionObject;
        private string _name;
        private int _index;
        #endregion

        #region CTORS

        public UserDefineFunctionBlockIo()
        {
        }

        /// <param name="userFunctionObject"></param>
        /// <param name="name"></param>
        /// <param name="index"></param>
        public UserDefineFunctionBlockIo(UserFunctionObject userFunctionObject, string name, int index)
        {
            _userFunctionObject = userFunctionObject;
            _name = name;
            _index = index;
        }
        #endregion

        public override void Load(BaseEntity source)
        {
            // A source that is not a UserDefineFunctionBlockIo is ignored and nothing changes.
            var src = source as UserDefineFunctionBlockIo;
            if (src != null)
            {
                // Values go through the setters, so notifications fire and Index passes through
                // GetIndexInFunctionWord again.
                UserFunctionObject = src.UserFunctionObject;
                Name = src.Name;
                Index = src.Index;
            }
        }
    }
}
