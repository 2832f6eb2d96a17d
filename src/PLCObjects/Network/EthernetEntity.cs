/*
 * Holds Ethernet interface settings as a BaseEntity with change notifications, and owns two nested
 * entities, an EthernetIpEntity and a ModbusEntity, which carry their own settings. Each public
 * property writes its backing field and then raises a change notification under its own name.
 * Clone builds a detached copy, and Load copies another instance's values into this one in place.
 * The deep dirty and clean methods combine this object's flags with those of both nested entities,
 * so a change reported by either child makes the whole entity report as dirty.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    public class EthernetEntity : BaseEntity, ICloneable
    {
        public const string DefaultAddress = "0.0.0.0";
        public const string DefaultNetworkName = "M221";
        public const string DefaultXintu200NetworkName = "M200";

        /// <summary>
        /// Only this field has an initializer. The constructor never sets EthernetProtocol, so a
        /// new instance reports ProtocolEthernet2 without raising a notification for it.
        /// </summary>
        private EthernetProtocols _ethernetProtocol = EthernetProtocols.ProtocolEthernet2;
        private string _interfaceName;
        private string _networkName;
        private IpAllocationModes _ipAllocationMode;
        private string _address;
        private string _subnetMask;
        private string _gatewayAddress;
        private TransfertRates _transfertRate;
        /// <summary>
        /// Both nested entities are created by the constructor and replaced by Clone, while Load
        /// only updates them in place. The deep-state methods, Clone and Load all dereference them,
        /// so they are expected to stay non-null.
        /// </summary>
        private ModbusEntity _modbusTcpSlave;
        private EthernetIpEntity _ethernetIpEntity;

        /// <summary>
        /// These four flags have no initializer. They stay false unless the constructor is called
        /// with isAdapter true, or a later Clone, Load or setter changes them.
        /// </summary>
        private bool _programmingProtocolEnabled;
        private bool _ethernetIpAdapterEnabled;
        private bool _modbusServerEnabled;
        private bool _autoDiscoveryProtocolEnabled;

        #region Properties

        public string InterfaceName
        {
            get { return _interfaceName; }
            // Every setter follows this pattern. It assigns without comparing to the old value, so
            // RaisePropertyChanged fires even when the same value is written again, and the string
            // passed is the property's own name.
            set
            {
                _interfaceName = value;
                RaisePropertyChanged("InterfaceName");
            }
        }
        public string NetworkName
        {
            get { return _networkName; }
            set
            {
                _networkName = value;
                RaisePropertyChanged("NetworkName");
            }
        }
        public IpAllocationModes IpAllocationMode
        {
            get { return _ipAllocationMode; }
            set
            {
                _ipAllocationMode = value;
                RaisePropertyChanged("IpAllocationMode");
            }
        }
        public string IpAddress
        {
            get { return _address; }
            set
            {
                _address = value;
                RaisePropertyChanged("IpAddress");
            }
        }
        public string SubnetMask
        {
            get { return _subnetMask; }
            set
            {
                _subnetMask = value;
                RaisePropertyChanged("SubnetMask");
            }
        }
        public string GatewayAddress
        {
            get { return _gatewayAddress; }
            set
            {
                _gatewayAddress = value;
                RaisePropertyChanged("GatewayAddress");
            }
        }
        public TransfertRates TransfertRate
        {
            get { return _transfertRate; }
            set
            {
                _transfertRate = value;
                RaisePropertyChanged("TransfertRate");
            }
        }
        public EthernetProtocols EthernetProtocol
        {
            get { return _ethernetProtocol; }
            set
            {
                _ethernetProtocol = value;
                RaisePropertyChanged("EthernetProtocol");
            }
        }
        public ModbusEntity ModbusTcpSlave
        {
            get { return _modbusTcpSlave; }
            set
            {
                _modbusTcpSlave = value;
                RaisePropertyChanged("ModbusTcpSlave");
            }
        }
        public EthernetIpEntity EthernetIpEntity
        {
            get { return _ethernetIpEntity; }
            set
            {
                _ethernetIpEntity = value;
                RaisePropertyChanged("EthernetIpEntity");
            }
        }

        public bool ProgrammingProtocolEnabled
        {
            get { return _programmingProtocolEnabled; }
            set
            {
                _programmingProtocolEnabled = value;
                RaisePropertyChanged("ProgrammingProtocolEnabled");
            }
        }

        public bool EthernetIpAdapterEnabled
        {
            get { return _ethernetIpAdapterEnabled; }
            set
            {
                _ethernetIpAdapterEnabled = value;
                RaisePropertyChanged("EthernetIpAdapterEnabled");
            }
        }

        public bool ModbusServerEnabled
        {
            get { return _modbusServerEnabled; }
            set
            {
                _modbusServerEnabled = value;
                RaisePropertyChanged("ModbusServerEnabled");
            }
        }

        public bool AutoDiscoveryProtocolEnabled
        {
            get { return _autoDiscoveryProtocolEnabled; }
            set
            {
                _autoDiscoveryProtocolEnabled = value;
                RaisePropertyChanged("AutoDiscoveryProtocolEnabled");
            }
        }
        #endregion

        /// <summary>
        /// default constructor
        /// </summary>
        public EthernetEntity(bool isAdapter = false)
        {
            // Defaults are applied through the public setters, so each one raises a change
            // notification during construction. The IP address, subnet mask and gateway all start
            // as DefaultAddress, and InterfaceName stays null.
            NetworkName = DefaultNetworkName;
            IpAddress = DefaultAddress;
            SubnetMask = DefaultAddress;
            GatewayAddress = DefaultAddress;
            IpAllocationMode = IpAllocationModes.FixedAddress;
            TransfertRate = TransfertRates.TransfertRateAuto;
            EthernetIpEntity = new EthernetIpEntity();
            ModbusTcpSlave = new ModbusEntity();
            // With isAdapter true, all four service flags start enabled. The parameterless call
            // used by Clone leaves them false, and Clone then overwrites them from the source.
            if (isAdapter)
            {
                ProgrammingProtocolEnabled = true;
                EthernetIpAdapterEnabled = true;
                ModbusServerEnabled = true;
                AutoDiscoveryProtocolEnabled = true;
            }
        }
        public object Clone()
        {

            // The copy is built with the parameterless constructor, and then the initializer
            // overwrites every property, including the four flags. The nested entities receive the
            // objects returned by their own Clone calls rather than this instance's children, so
            // the fresh children made by the constructor are discarded.
            var clone = new EthernetEntity()
                            {
                                EthernetProtocol = EthernetProtocol,
                                GatewayAddress = GatewayAddress,
                                InterfaceName = InterfaceName,
                                IpAddress = IpAddress,
                                IpAllocationMode = IpAllocationMode,
                                NetworkName = NetworkName,
                                SubnetMask = SubnetMask,
                                TransfertRate = TransfertRate,
                                ModbusTcpSlave = (ModbusEntity)ModbusTcpSlave.Clone(),
                                EthernetIpEntity = (EthernetIpEntity)EthernetIpEntity.Clone(),
                                ProgrammingProtocolEnabled = ProgrammingProtocolEnabled,
                                EthernetIpAdapterEnabled = EthernetIpAdapterEnabled,
                                ModbusServerEnabled = ModbusServerEnabled,
                                AutoDiscoveryProtocolEnabled = AutoDiscoveryProtocolEnabled
                            };
            // SetClean runs after all initializer assignments and their notifications, so whatever
            // state those setters leave on the copy is reset before it is returned.
            clone.SetClean();
            return clone;
        }


        /// <summary>
        /// Cleans this object first and then delegates to both children, so the whole tree is reset
        /// in one call. SetLocalDeepClean below does the same for the local flags.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
            ModbusTcpSlave.SetDeepClean();
            EthernetIpEntity.SetDeepClean();
        }

        /// <summary>
        /// The || short-circuits, so once this object's Dirty is true neither child is asked.
        /// IsLocalDeepDirty below follows the same shape with the local flags.
        /// </summary>
        public override bool IsDeepDirty()
        {
            return Dirty || ModbusTcpSlave.IsDeepDirty() || EthernetIpEntity.IsDeepDirty();
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || ModbusTcpSlave.IsLocalDeepDirty() || EthernetIpEntity.IsLocalDeepDirty();
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            ModbusTcpSlave.SetLocalDeepClean();
            EthernetIpEntity.SetLocalDeepClean();
        }

        public override void Load(BaseEntity source)
        {
            // A source of any other type, or null, makes the cast yield null, and then the call
            // does nothing.
            var ethernetEntity = source as EthernetEntity;
            if (ethernetEntity != null)
            {
                // The nested entities are loaded into the existing child objects rather than
                // replaced, so outside references keep pointing at this instance's children. The
                // scalar properties are then assigned through their setters, each raising a
                // notification.
                EthernetIpEntity.Load(ethernetEntity.EthernetIpEntity);
                ModbusTcpSlave.Load(ethernetEntity.ModbusTcpSlave);
                EthernetProtocol = ethernetEntity.EthernetProtocol;
                GatewayAddress = ethernetEntity.GatewayAddress;
                InterfaceName = ethernetEntity.InterfaceName;
                IpAddress = ethernetEntity.IpAddress;
                IpAllocationMode = ethernetEntity.IpAllocationMode;
                NetworkName = ethernetEntity.NetworkName;
                SubnetMask = ethernetEntity.SubnetMask;
                TransfertRate = ethernetEntity.TransfertRate;
                ProgrammingProtocolEnabled = ethernetEntity.ProgrammingProtocolEnabled;
                EthernetIpAdapterEnabled = ethernetEntity.EthernetIpAdapterEnabled;
                ModbusServerEnabled = ethernetEntity.ModbusServerEnabled;
                AutoDiscoveryProtocolEnabled = ethernetEntity.AutoDiscoveryProtocolEnabled;
            }
        }
    }
}
