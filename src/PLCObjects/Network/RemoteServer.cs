using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// Serial line scanner device that also carries two unit ids; Load, Clone and the dirty checks
    /// all account for those two ids.
    /// </summary>
    public class RemoteServer : SerialLineIoScannerDeviceEntity, ICloneable
    {
        /// <summary>
        ///     Gets or sets the init request unit id.
        /// </summary>
        private string _initRequestUnitId;

        /// <summary>
        ///     Gets or sets the channel unit id.
        /// </summary>
        private string _channelUnitId;

        /// <summary>
        ///     Gets or sets the init request unit id.
        /// </summary>
        public string InitRequestUnitId
        {
            get { return _initRequestUnitId; }
            set
            {
                _initRequestUnitId = value;
                // Every change goes through RaisePropertyChanged with both flags set, so editing
                // the id has the same effect as editing any other tracked property.
                RaisePropertyChanged("InitRequestUnitId", true, true);
            }
        }

        /// <summary>
        ///     Gets or sets the channel unit id.
        /// </summary>
        public string ChannelUnitId
        {
            get { return _channelUnitId; }
            set
            {
                _channelUnitId = value;
                RaisePropertyChanged("ChannelUnitId", true, true);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteServer"/> class.
        /// </summary>
        /// <param name="extensions">The ouput extension.</param>
        public RemoteServer(ObservableCollection<ModuleExtensionObject> extensions = null) : base(extensions)
        {
        }

        /// <summary>
        ///     Indicates if this entity is in deep clean state.
        /// </summary>
        public override void SetDeepClean()
        {
            // Children are cleaned through the base deep clean, then this entity's own flag.
            base.SetDeepClean();
            SetClean();
        }

        /// <summary>
        ///     Checks if this entity is deeply dirty.
        /// </summary>
        /// <returns>
        ///     true if dirty, false otherwise.
        /// </returns>
        public override bool IsDeepDirty()
        {
            // Deep dirty is reported when either this entity or the base deep check is dirty.
            return Dirty || base.IsDeepDirty();
        }

        /// <summary>
        ///     Checks if this entity and its children are locally dirty.
        /// </summary>
        /// <returns>
        ///     true if locally dirty, false otherwise.
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            // Same disjunction as IsDeepDirty, so local changes held only by children are
            // reported.
            return LocalDirty || base.IsLocalDeepDirty();
        }

        /// <summary>
        ///     Indicates if this entity and all its children are locally clean.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            // Children are cleaned through the base call first, then this entity's own local flag.
            base.SetLocalDeepClean();
            SetLocalClean();
        }

        /// <summary>
        ///     Copy the entity.
        /// </summary>
        /// <param name="source">source</param>
        public override void Load(BaseEntity source)
        {
            var sourceRemoteServer = source as RemoteServer;
            // Any other type, or null, leaves this instance unchanged with no error.
            if (sourceRemoteServer == null)
            {
                return;
            }

            // Each assignment goes through the property setters, so copying raises change
            // notifications before the base copy runs.
            InitRequestUnitId = sourceRemoteServer.InitRequestUnitId;
            ChannelUnitId = sourceRemoteServer.ChannelUnitId;
            base.Load(sourceRemoteServer);
        }

        /// <summary>
        ///     Clones this remote server.
        /// </summary>
        /// <returns> a clone of this remote server</returns>
        public override object Clone()
        {
            // The new instance gets a default extension collection; the source's extensions are
            // added one by one below.
            var serialLine = new RemoteServer {
                DeviceId = DeviceId,
                Name = Name,
                Address = Address,
                DeviceGeneralType = DeviceGeneralType,
                DeviceTypeName = DeviceTypeName,
                DeviceTypeId = DeviceTypeId,
                SlaveAddress = SlaveAddress,
                ResponseTime = ResponseTime,
                ResetVariable = ResetVariable,
                InitRequestUnitId = InitRequestUnitId,
                ChannelUnitId = ChannelUnitId
            };

            // The collections are new, but the items in them are the same objects as in the
            // source, so editing an item in place shows in both.
            foreach (var initRequest in InitRequests)
            {
                serialLine.InitRequests.Add(initRequest);
            }

            foreach (var serialLineChannel in Channels)
            {
                serialLine.Channels.Add(serialLineChannel);
            }

            foreach (var moduleExtensionObject in ModulesExtensionObject)
            {
                serialLine.ModulesExtensionObject.Add(moduleExtensionObject);
            }
            
            // The clone starts out clean even though every setter above raised a change.
            serialLine.SetClean();

            return serialLine;
        }
    }
}
