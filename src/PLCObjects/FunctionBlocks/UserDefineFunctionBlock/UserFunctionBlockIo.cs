/*
 * Holds one named, indexed input or output slot of a user-defined function block as a serializable
 * entity. Both setters raise a change notification only when the new value differs from the stored
 * one. The constructor with arguments writes the fields directly, so building an instance raises
 * no change. The entity has no child entities, so its deep dirty and clean methods reduce to its
 * own flags, and Clone hands the copy to ReflectionHelper.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock
{

    [Serializable]
    public class UserFunctionBlockIo : BaseEntity, ICloneable
    {
        #region Fields

        private int _index;
        private string _name;

        #endregion

        #region Properties

        public int Index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    RaisePropertyChanged("Index", true, true);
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

        #endregion
        #region Constructors

        public UserFunctionBlockIo()
        {            
        }

        /// <summary>
        /// Assigns the fields instead of the properties, so a new instance raises no Name or Index
        /// change.
        /// </summary>
        public UserFunctionBlockIo(string name, int index)
        {
            _name = name;
            _index = index;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deep dirtiness is just this entity's own Dirty flag, since nothing below it is tracked.
        /// </summary>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void Load(BaseEntity source)
        {
        }

        public override void SetDeepClean()
        {
            this.SetClean();
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }

        public object Clone()
        {
            return ReflectionHelper.Clone(this);
        }

        #endregion
    }
}
