/*
 * Stores the Ethernet IP settings that EthernetEntity owns: an enable flag plus the instance
 * numbers and sizes of one input and one output assembly. Each property setter writes its field
 * and raises a change notification under its own name. Clone and Load copy all five values.
 * Because the entity has no children, the deep dirty and clean methods simply use this object's
 * own flags.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    public class EthernetIpEntity : BaseEntity, ICloneable
    {
        /// <summary>
        /// There are no initializers and the constructor is empty, so a new instance starts
        /// disabled with every instance number and size at zero. No range is checked on these int
        /// values when they are set.
        /// </summary>
        private bool _ethernetIpEnabled;
        private int _outputAssemblyInstance;
        private int _outputAssemblySize;
        private int _inputAssemblyInstance;
        private int _inputAssemblySize;

        #region Properties
        public bool EthernetIpEnabled
        {
            get { return _ethernetIpEnabled; }
            // The setter does not compare with the old value, so writing the same value again
            // still raises the notification.
            set
            {
                _ethernetIpEnabled = value;
                RaisePropertyChanged("EthernetIpEnabled");
            }
        }
        public int OutputAssemblyInstance
        {
            get { return _outputAssemblyInstance; }
            set
            {
                _outputAssemblyInstance = value;
                RaisePropertyChanged("OutputAssemblyInstance");
            }
        }
        public int OutputAssemblySize
        {
            get { return _outputAssemblySize; }
            set
            {
                _outputAssemblySize = value;
                RaisePropertyChanged("OutputAssemblySize");
            }
        }
        public int InputAssemblySize
        {
            get { return _inputAssemblySize; }
            set
            {
                _inputAssemblySize = value;
                RaisePropertyChanged("InputAssemblySize");
            }
        }
        public int InputAssemblyInstance
        {
            get { return _inputAssemblyInstance; }
            set
            {
                _inputAssemblyInstance = value;
                RaisePropertyChanged("InputAssemblyInstance");
            }
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public EthernetIpEntity()
        {
        }

        public object Clone()
        {
            // The parameterless constructor runs first, then the initializer copies all five
            // values through the setters. SetClean is called last, so the copy's state is reset
            // after those assignments and their notifications.
            var clone = new EthernetIpEntity()
                            {
                                EthernetIpEnabled = EthernetIpEnabled,
                                InputAssemblyInstance = InputAssemblyInstance,
                                InputAssemblySize = InputAssemblySize,
                                OutputAssemblyInstance = OutputAssemblyInstance,
                                OutputAssemblySize = OutputAssemblySize
                            };
            clone.SetClean();
            return clone;
        }

        /// <summary>
        /// With no nested entities, the deep variants reduce to this object's own SetClean, Dirty,
        /// LocalDirty and SetLocalClean.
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
            // The cast returns null for a source of another type or for null, and then no property
            // is changed.
            var ethernetIpEntity = source as EthernetIpEntity;
            if (ethernetIpEntity != null)
            {
                EthernetIpEnabled = ethernetIpEntity.EthernetIpEnabled;
                OutputAssemblyInstance = ethernetIpEntity.OutputAssemblyInstance;
                OutputAssemblySize = ethernetIpEntity.OutputAssemblySize;
                InputAssemblyInstance = ethernetIpEntity.InputAssemblyInstance;
                InputAssemblySize = ethernetIpEntity.InputAssemblySize;
            }
        }
    }
}
