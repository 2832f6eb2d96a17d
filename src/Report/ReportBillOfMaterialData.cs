/*
 * Carries the data for a bill of material report: localized section titles, and sets of
 * controller, cartridge, module and bus coupler entries built on a shared DeviceData base with
 * image path, reference and description.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportBillOfMaterialData
    {
        #region Methods

        public static string Title
        {
            get { return LocalizationResources.BillOfMaterial; }
        }

        /// <summary>
        /// Each title method picks the plural resource when plural is true, so
        /// ControllerTitle(true) gives LocalizationResources.Controllers and ControllerTitle(false)
        /// gives Controller.
        /// </summary>
        public static string ControllerTitle(bool plural)
        {
            return plural ? LocalizationResources.Controllers : LocalizationResources.Controller;
        }

        public static string CartridgeTitle(bool plural)
        {
            return plural ? LocalizationResources.Cartridges : LocalizationResources.Cartridge;
        }

        public static string ModuleTitle(bool plural)
        {
            return plural ? LocalizationResources.Modules : LocalizationResources.Module;
        }

        public static string BusCouplerTitle(bool plural)
        {
            return plural ? LocalizationResources.BusCouplers : LocalizationResources.BusCoupler;
        }
        #endregion

        #region Nested classes

        public abstract class DeviceData
        {
            #region Properties

            public string ImagePath { get; set; }

            public string Reference { get; set; }

            public string Description { get; set; }
            #endregion
        }

        public class CpuData : DeviceData
        {
            #region Properties

            public string PowerCapacity { get; set; }
            #endregion
        }

        /// <summary>
        /// Cartridge and bus coupler entries add nothing to the DeviceData fields.
        /// </summary>
        public class CartridgeData : DeviceData
        {}

        public class BusCouplerData : DeviceData
        {}

        /// <summary>
        /// Unlike CpuData, which adds only a power capacity, module entries also carry power
        /// consumption, an Optional text and an IsExpander flag.
        /// </summary>
        public class ModuleData : DeviceData
        {
            #region Properties

            public string PowerCapacity { get; set; }

            public string PowerConsumption { get; set; }

            public string Optional { get; set; }

            public bool IsExpander { get; set; }
            #endregion
        }
        #endregion

        /// <summary>
        /// The sets stay null until assigned, and as these device classes do not override Equals or
        /// GetHashCode, a set drops only the same object added twice, not two entries with equal
        /// values.
        /// </summary>
        public HashSet<CpuData> Cpu { get; set; }

        public HashSet<CartridgeData> Cartridges { get; set; }

        public HashSet<ModuleData> Modules { get; set; }

        public HashSet<BusCouplerData> BusCouplers { get; set; }
    }
}
