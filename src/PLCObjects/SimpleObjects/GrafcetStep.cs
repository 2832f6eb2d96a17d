using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A sequence step whose active state is read from the controller while it is monitored. It
    /// also tracks the entities that define it.
    /// </summary>
    [Serializable]
    public class GrafcetStep : BasePlcObject, IWritableValue<bool>
    {
        public const string ValuePropertyName = "Value";

        /// <summary>
        /// References to the defining entities, kept without duplicates by AddDefinition.
        /// </summary>
        private readonly List<BaseEntity> _definitions;

        [MonitorableField(MonitoredItem.Program, FunctionBlocks.AccessRight.Read, ValuePropertyName,
            "Value", TypeClass.BOOL)]
        private bool? _value;



        public bool Defined
        {
            get { return _definitions.Any(); }
        }

        public int DefinitionCount
        {
            get { return _definitions.Count; }
        }

        public GrafcetStep()
        {
            _definitions = new List<BaseEntity>();
        }

        /// <summary>
        /// Set all properties of this entity to be clean or not dirty.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Determines whether this instance has been modified.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is deep dirty; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Determines whether this instance's local properties have been modified.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is local deep dirty; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Set all local properties of this entity to be clean or not dirty.
        /// To use only to get/send information to the designer, not save them!
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// The definition list is rebuilt from the source. It holds the same entity references, not
        /// copies, so both steps share their definers.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            GrafcetStep entity = source as GrafcetStep;
            if (entity != null)
            {
                base.Load(entity);
                Value = entity.Value;
                _definitions.Clear();
                foreach (BaseEntity child in entity._definitions)
                {
                    _definitions.Add(child);
                }
            }
        }

        /// <summary>
        /// Always reported as default, whatever the value or the definitions.
        /// </summary>
        public override bool IsConfigurationByDefault()
        {
            return true;
        }

        public override void RestoreFromMetadatas(BasePlcObject metadatas)
        {
            Load(metadatas);
        }

        public override object Clone()
        {
            return ReflectionHelper.Clone(this);
        }

        #region IMonitorableObject

        public string MonitorableObjectPropertyName
        {
            get { return ValuePropertyName; }
        }

        [MonitorableValue(MonitoredItem.Program, FunctionBlocks.AccessRight.Read, ValuePropertyName,
            "Value", TypeClass.BOOL)]
        public bool? Value
        {
            get { return _value; }

            // Null means no value has been read; changing to or from null also raises a change.
            set
            {
                bool? oldValue = _value;
                if (oldValue != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false);
                }
            }
        }

        #endregion

        #region IMonitorableSingleObject

        /// <summary>
        /// Monitoring may read the step but never write it.
        /// </summary>
        public bool CanWrite
        {
            get { return false; }
        }

        public void ResetRuntimeValues(string param = null)
        {
            MonitorableValueHelper.ResetMonitorableValues(this, null);
        }

        public string GetRuntimeValue()
        {
            return MonitorableValueHelper.GetMonitorableValue(this, ValuePropertyName);
        }

        #endregion

        /// <summary>
        /// Adding the same entity twice does nothing. The two change events pass false, as in the
        /// other setters that do not mark changes.
        /// </summary>
        public void AddDefinition(BaseEntity entity)
        {
            if (!_definitions.Contains(entity))
            {
                _definitions.Add(entity);
                RaisePropertyChanged("Defined", false);
                RaisePropertyChanged("DefinitionCount", false);
            }
        }

        /// <summary>
        /// Removing an entity that is not listed does nothing and raises no change.
        /// </summary>
        public void RemoveDefinition(BaseEntity entity)
        {
            if (_definitions.Contains(entity))
            {
                _definitions.Remove(entity);
                RaisePropertyChanged("Defined", false);
                RaisePropertyChanged("DefinitionCount", false);
            }
        }

        public bool IsDefinedBy(BaseEntity entity)
        {
            return _definitions.Contains(entity);
        }
    }
}
