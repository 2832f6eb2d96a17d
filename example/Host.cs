using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Example
{
    /// <summary>
    /// The part of the hosting IDE that the library needs: the service locator answering the
    /// library's context and the services the IDE hands in, and the loading of a project into
    /// the context's descriptor.
    /// </summary>
    public static class Host
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        public static ProjectDirtyService DirtyService { get; private set; }

        public static SettingsService Settings { get; private set; }

        public static CatalogueService Catalogue { get; private set; }

        /// <summary>
        /// Registers the services and returns the library's context. Safe to call more than once.
        /// </summary>
        public static SoMachineBasicContext Start()
        {
            if (Services.Count == 0)
            {
                DirtyService = new ProjectDirtyService();
                Settings = new SettingsService();
                Settings.Values["PasswordApplicationRegExp"] = "^.{{{0},{1}}}$";
                Catalogue = new CatalogueService();
                Services[typeof(IProjectDirtyService)] = DirtyService;
                Services[typeof(ISettingsService)] = Settings;
                Services[typeof(ICatalogueService)] = Catalogue;
                ServiceLocator.SetLocatorProvider(() => Locator.Instance);
                // The context is registered last: building it resolves the services above.
                Services[typeof(ISoMachineBasicContext)] = SoMachineBasicContext.Instance;
                DirtyService.StartMonitoring(SoMachineBasicContext.Instance.CurrentProject);
            }
            return SoMachineBasicContext.Instance;
        }

        /// <summary>
        /// Loads a project the way the IDE does: announces the load, empties the descriptor (new
        /// hardware and software, functional level ML7), lets the caller fill it, announces the
        /// end of the load (PlcObjects indexes the project then), and
        /// leaves the project clean. The arguments tell a load that comes from an upload or a
        /// read image apart from the opening of a file (the default).
        /// </summary>
        public static ProjectDescriptor LoadProject(Action<ProjectDescriptor> fill, ProjectLoadedEventArgs args = null)
        {
            ProjectDescriptor project = Start().CurrentProject;
            args = args ?? new ProjectLoadedEventArgs();
            project.RaiseNewProjectLoading(args);
            DirtyService.StackDeactivation();
            try
            {
                project.ManagementLevel = ManagementLevel.ML7;
                project.HardwareConfiguration.Load(new HardwareConfiguration());
                project.SoftwareConfiguration.Load(new Entities.Program.Pou.SoftwareConfiguration());
                fill(project);
            }
            finally
            {
                DirtyService.UnStackDeactivation();
            }
            project.RaiseNewProjectLoaded(args);
            project.HardwareConfiguration.SetDeepClean();
            project.SoftwareConfiguration.SetDeepClean();
            project.HardwareConfiguration.SetLocalDeepClean();
            project.SoftwareConfiguration.SetLocalDeepClean();
            DirtyService.IsProjectDirty = false;
            return project;
        }

        /// <summary>
        /// Creates the memory objects of a project the way the IDE does for a project on its CPU:
        /// each memory table of the software configuration is sized to the CPU's limit, the
        /// missing objects made at their index and those past the limit dropped. Called from a
        /// project fill, once its CPU is set.
        /// </summary>
        public static void CreateMemoryObjects(ProjectDescriptor project)
        {
            var software = project.SoftwareConfiguration;
            PlcObjects.UpdateCollection(PlcObjectLimitationConstants.MemoryBitLimitation, software.MemoryBits, i => new MemoryBit { Index = i, Address = "%M" + i });
            PlcObjects.UpdateCollection(PlcObjectLimitationConstants.MemoryWordLimitation, software.MemoryWords, i => new MemoryWord { Index = i, Address = "%MW" + i });
            PlcObjects.UpdateCollection(PlcObjectLimitationConstants.MemoryDoubleWordLimitation, software.MemoryDoubleWords, i => new MemoryDoubleWord { Index = i, Address = "%MD" + i });
            PlcObjects.UpdateCollection(PlcObjectLimitationConstants.MemoryFloatLimitation, software.MemoryFloats, i => new MemoryFloat { Index = i, Address = "%MF" + i });
            PlcObjects.UpdateCollection(PlcObjectLimitationConstants.ConstantWordLimitation, software.ConstantWords, i => new ConstantWord { Index = i, Address = "%KW" + i });
            PlcObjects.UpdateCollection(PlcObjectLimitationConstants.ConstantDoubleWordLimitation, software.ConstantDoubleWords, i => new ConstantDoubleWord { Index = i, Address = "%KD" + i });
            PlcObjects.UpdateCollection(PlcObjectLimitationConstants.ConstantFloatLimitation, software.ConstantMemoryFloats, i => new ConstantFloat { Index = i, Address = "%KF" + i });
        }

        private sealed class Locator : ServiceLocatorImplBase
        {
            public static readonly Locator Instance = new Locator();

            protected override object DoGetInstance(Type serviceType, string key)
            {
                object service;
                if (Services.TryGetValue(serviceType, out service))
                {
                    return service;
                }
                throw new ActivationException("No service registered for " + serviceType.Name);
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return Services.Where(s => s.Key == serviceType).Select(s => s.Value);
            }
        }
    }

    /// <summary>
    /// Tracks whether the monitored project changed since it was last saved or loaded.
    /// Notification can be switched off for a while, by stacking deactivations.
    /// </summary>
    public class ProjectDirtyService : IProjectDirtyService
    {
        private int _deactivations;
        private int _localDeactivations;
        private ProjectDescriptor _project;

        public bool IsProjectDirty { get; set; }

        public bool IsProjectLocalDirty { get; set; }

        public void StackDeactivation(bool isLocal = false)
        {
            if (isLocal)
            {
                _localDeactivations++;
            }
            else
            {
                _deactivations++;
            }
        }

        public void StackActivation(bool isLocal = false)
        {
            UnStackDeactivation(isLocal);
        }

        public void UnStackDeactivation(bool isLocal = false)
        {
            if (isLocal)
            {
                _localDeactivations = Math.Max(0, _localDeactivations - 1);
            }
            else
            {
                _deactivations = Math.Max(0, _deactivations - 1);
            }
        }

        public bool IsNotificationActivated(bool isLocal = false)
        {
            return isLocal ? _localDeactivations == 0 : _deactivations == 0;
        }

        public void RequestMonitorDirty()
        {
            if (_project != null)
            {
                IsProjectDirty = _project.HardwareConfiguration.IsDeepDirty() || _project.SoftwareConfiguration.IsDeepDirty();
            }
        }

        public void RequestMonitorLocalDirty()
        {
            if (_project != null)
            {
                IsProjectLocalDirty = true;
            }
        }

        public void StartMonitoring(ProjectDescriptor monitoredProject)
        {
            _project = monitoredProject;
        }

        public void StopMonitoring()
        {
            _project = null;
        }

        public void Dispose()
        {
            StopMonitoring();
        }
    }

    /// <summary>
    /// The application settings, by key.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public T GetValue<T>(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) ? (T)value : default(T);
        }
    }

    /// <summary>
    /// The device catalogue: the I/O scanner devices it knows, by device type.
    /// </summary>
    public class CatalogueService : ICatalogueService
    {
        public readonly Dictionary<int, IoScannerDeviceDescription> IoScannerDevices = new Dictionary<int, IoScannerDeviceDescription>();

        public object GetIoScannerDeviceFromDeviceTypeId(int deviceTypeId)
        {
            IoScannerDeviceDescription device;
            return IoScannerDevices.TryGetValue(deviceTypeId, out device) ? device : null;
        }
    }

    /// <summary>
    /// A catalogue entry of an I/O scanner device; its values are text, as in the catalogue.
    /// </summary>
    public class IoScannerDeviceDescription
    {
        public string DelayBetweenInitReq { get; set; }

        public string NbRetriesOnExcepInitReq { get; set; }
    }
}
