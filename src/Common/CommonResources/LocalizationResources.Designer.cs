// Typed accessor of LocalizationResources.resx: one property per string of the resx file.
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{
    /// <summary>
    /// Strongly typed access to the English texts of the IDE entities (labels, report headers,
    /// validation messages, name templates). Some keys are built at run time and read through
    /// <see cref="ResourceManager"/>: "{EnumTypeName}_{Member}" (EnumLocalizationHelper), the
    /// StringEnum value of an enum member (report EnumExtension) and "FbReadVar", "FbWriteVar" or
    /// "FbWriteReadVar" followed by the StringEnum value of the object type (communication reports).
    /// </summary>
    public class LocalizationResources
    {
        /// <summary>
        /// Name under which the compiled LocalizationResources.resx is embedded in the assembly.
        /// </summary>
        public const string BaseName = "JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources";

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizationResources()
        {
        }

        /// <summary>
        /// The cached ResourceManager instance used by this class.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager(BaseName, typeof(LocalizationResources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture for all lookups made through the
        /// properties of this class; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Navigation.
        /// </summary>
        public static string ActionTypeNavigation
        {
            get
            {
                return ResourceManager.GetString("ActionTypeNavigation", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Address.
        /// </summary>
        public static string Address
        {
            get
            {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Master.
        /// </summary>
        public static string Addressing_MasterAddressing
        {
            get
            {
                return ResourceManager.GetString("Addressing_MasterAddressing", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Slave.
        /// </summary>
        public static string Addressing_SlaveAddressing
        {
            get
            {
                return ResourceManager.GetString("Addressing_SlaveAddressing", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Alarm text.
        /// </summary>
        public static string AlarmText
        {
            get
            {
                return ResourceManager.GetString("AlarmText", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Alarm.
        /// </summary>
        public static string AlarmUsage
        {
            get
            {
                return ResourceManager.GetString("AlarmUsage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Allocated.
        /// </summary>
        public static string Allocated
        {
            get
            {
                return ResourceManager.GetString("Allocated", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Allocation.
        /// </summary>
        public static string allocationLbl
        {
            get
            {
                return ResourceManager.GetString("allocationLbl", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Auto discovery protocol disabled.
        /// </summary>
        public static string AutoDiscoveryProtocolDisabled
        {
            get
            {
                return ResourceManager.GetString("AutoDiscoveryProtocolDisabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Auto discovery protocol enabled.
        /// </summary>
        public static string AutoDiscoveryProtocolEnabled
        {
            get
            {
                return ResourceManager.GetString("AutoDiscoveryProtocolEnabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Axis {0} is not defined..
        /// </summary>
        public static string AxisRefNotDefined
        {
            get
            {
                return ResourceManager.GetString("AxisRefNotDefined", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Backlash compensation.
        /// </summary>
        public static string BacklashCompensationLabel
        {
            get
            {
                return ResourceManager.GetString("BacklashCompensationLabel", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Bar graph 1.
        /// </summary>
        public static string BarGraph1
        {
            get
            {
                return ResourceManager.GetString("BarGraph1", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Bar graph 2.
        /// </summary>
        public static string BarGraph2
        {
            get
            {
                return ResourceManager.GetString("BarGraph2", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 115200.
        /// </summary>
        public static string Baud_Baud115200
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud115200", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 1200.
        /// </summary>
        public static string Baud_Baud1200
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud1200", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 19200.
        /// </summary>
        public static string Baud_Baud19200
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud19200", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 2400.
        /// </summary>
        public static string Baud_Baud2400
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud2400", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 38400.
        /// </summary>
        public static string Baud_Baud38400
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud38400", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 4800.
        /// </summary>
        public static string Baud_Baud4800
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud4800", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 57600.
        /// </summary>
        public static string Baud_Baud57600
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud57600", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 9600.
        /// </summary>
        public static string Baud_Baud9600
        {
            get
            {
                return ResourceManager.GetString("Baud_Baud9600", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Bill of material.
        /// </summary>
        public static string BillOfMaterial
        {
            get
            {
                return ResourceManager.GetString("BillOfMaterial", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Bus coupler.
        /// </summary>
        public static string BusCoupler
        {
            get
            {
                return ResourceManager.GetString("BusCoupler", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Bus couplers.
        /// </summary>
        public static string BusCouplers
        {
            get
            {
                return ResourceManager.GetString("BusCouplers", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cartridge.
        /// </summary>
        public static string Cartridge
        {
            get
            {
                return ResourceManager.GetString("Cartridge", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cartridges.
        /// </summary>
        public static string Cartridges
        {
            get
            {
                return ResourceManager.GetString("Cartridges", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Channels unit ID.
        /// </summary>
        public static string ChannelsUnitID
        {
            get
            {
                return ResourceManager.GetString("ChannelsUnitID", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Comment.
        /// </summary>
        public static string Comment
        {
            get
            {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Controller.
        /// </summary>
        public static string Controller
        {
            get
            {
                return ResourceManager.GetString("Controller", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Controllers.
        /// </summary>
        public static string Controllers
        {
            get
            {
                return ResourceManager.GetString("Controllers", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cyber security.
        /// </summary>
        public static string CyberSecurity
        {
            get
            {
                return ResourceManager.GetString("CyberSecurity", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 7.
        /// </summary>
        public static string DataBits_DataBits7
        {
            get
            {
                return ResourceManager.GetString("DataBits_DataBits7", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 8.
        /// </summary>
        public static string DataBits_DataBits8
        {
            get
            {
                return ResourceManager.GetString("DataBits_DataBits8", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Event log.
        /// </summary>
        public static string DataLoggingType_EventLog
        {
            get
            {
                return ResourceManager.GetString("DataLoggingType_EventLog", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Historical data.
        /// </summary>
        public static string DataLoggingType_HistoricalData
        {
            get
            {
                return ResourceManager.GetString("DataLoggingType_HistoricalData", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to DD/MM/YYYY.
        /// </summary>
        public static string DateFormat_DMY
        {
            get
            {
                return ResourceManager.GetString("DateFormat_DMY", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to MM/DD/YYYY.
        /// </summary>
        public static string DateFormat_MDY
        {
            get
            {
                return ResourceManager.GetString("DateFormat_MDY", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to N/A.
        /// </summary>
        public static string DateFormat_N_A
        {
            get
            {
                return ResourceManager.GetString("DateFormat_N_A", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to YYYY/MM/DD.
        /// </summary>
        public static string DateFormat_YMD
        {
            get
            {
                return ResourceManager.GetString("DateFormat_YMD", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Step {0}.
        /// </summary>
        public static string DefaultGrafcetStepName
        {
            get
            {
                return ResourceManager.GetString("DefaultGrafcetStepName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Project.
        /// </summary>
        public static string DefaultProjectNameASCII
        {
            get
            {
                return ResourceManager.GetString("DefaultProjectNameASCII", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Device.
        /// </summary>
        public static string Device
        {
            get
            {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to F1 key.
        /// </summary>
        public static string Display_F1_Button
        {
            get
            {
                return ResourceManager.GetString("Display_F1_Button", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to F2 key.
        /// </summary>
        public static string Display_F2_Button
        {
            get
            {
                return ResourceManager.GetString("Display_F2_Button", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0}{1}{2}.
        /// </summary>
        public static string DisplayedNameTemplate
        {
            get
            {
                return ResourceManager.GetString("DisplayedNameTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Drive axis {0} is not defined..
        /// </summary>
        public static string DriveAxisNotDefined
        {
            get
            {
                return ResourceManager.GetString("DriveAxisNotDefined", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Automatic.
        /// </summary>
        public static string enumAutomatic
        {
            get
            {
                return ResourceManager.GetString("enumAutomatic", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Manual.
        /// </summary>
        public static string enumManual
        {
            get
            {
                return ResourceManager.GetString("enumManual", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Not used.
        /// </summary>
        public static string enumNotUsed
        {
            get
            {
                return ResourceManager.GetString("enumNotUsed", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to EtherNet/IP protocol disabled.
        /// </summary>
        public static string EthernetIpProtocolDisabled
        {
            get
            {
                return ResourceManager.GetString("EthernetIpProtocolDisabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to EtherNet/IP protocol enabled.
        /// </summary>
        public static string EthernetIpProtocolEnabled
        {
            get
            {
                return ResourceManager.GetString("EthernetIpProtocolEnabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Fallback behavior.
        /// </summary>
        public static string FallbackHeader
        {
            get
            {
                return ResourceManager.GetString("FallbackHeader", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Fallback values.
        /// </summary>
        public static string FallbackValue
        {
            get
            {
                return ResourceManager.GetString("FallbackValue", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Ethernet.
        /// </summary>
        public static string FBComLinkEthernetLink
        {
            get
            {
                return ResourceManager.GetString("FBComLinkEthernetLink", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Serial line 1.
        /// </summary>
        public static string FBComLinkSerialLine1
        {
            get
            {
                return ResourceManager.GetString("FBComLinkSerialLine1", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Serial line 2.
        /// </summary>
        public static string FBComLinkSerialLine2
        {
            get
            {
                return ResourceManager.GetString("FBComLinkSerialLine2", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read discrete inputs (%I).
        /// </summary>
        public static string FbReadVarObjectTypeI
        {
            get
            {
                return ResourceManager.GetString("FbReadVarObjectTypeI", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read input registers (%IW).
        /// </summary>
        public static string FbReadVarObjectTypeIW
        {
            get
            {
                return ResourceManager.GetString("FbReadVarObjectTypeIW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read holding registers (%MW).
        /// </summary>
        public static string FbReadVarObjectTypeMW
        {
            get
            {
                return ResourceManager.GetString("FbReadVarObjectTypeMW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read coils (%Q).
        /// </summary>
        public static string FbReadVarObjectTypeQ
        {
            get
            {
                return ResourceManager.GetString("FbReadVarObjectTypeQ", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read coil.
        /// </summary>
        public static string FbReadVarObjectTypeSingleCoil
        {
            get
            {
                return ResourceManager.GetString("FbReadVarObjectTypeSingleCoil", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read holding register.
        /// </summary>
        public static string FbReadVarObjectTypeSingleHoldingReg
        {
            get
            {
                return ResourceManager.GetString("FbReadVarObjectTypeSingleHoldingReg", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read/write discrete inputs (%I).
        /// </summary>
        public static string FbWriteReadVarObjectTypeI
        {
            get
            {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeI", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read/write input registers (%IW).
        /// </summary>
        public static string FbWriteReadVarObjectTypeIW
        {
            get
            {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeIW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read/write multiple registers (%MW).
        /// </summary>
        public static string FbWriteReadVarObjectTypeMW
        {
            get
            {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeMW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read/write coils (%Q).
        /// </summary>
        public static string FbWriteReadVarObjectTypeQ
        {
            get
            {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeQ", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read/write single coil.
        /// </summary>
        public static string FbWriteReadVarObjectTypeSingleCoil
        {
            get
            {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeSingleCoil", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read/write single register.
        /// </summary>
        public static string FbWriteReadVarObjectTypeSingleHoldingReg
        {
            get
            {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeSingleHoldingReg", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write discrete inputs (%I).
        /// </summary>
        public static string FbWriteVarObjectTypeI
        {
            get
            {
                return ResourceManager.GetString("FbWriteVarObjectTypeI", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write input registers (%IW).
        /// </summary>
        public static string FbWriteVarObjectTypeIW
        {
            get
            {
                return ResourceManager.GetString("FbWriteVarObjectTypeIW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write multiple registers (%MW).
        /// </summary>
        public static string FbWriteVarObjectTypeMW
        {
            get
            {
                return ResourceManager.GetString("FbWriteVarObjectTypeMW", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write multiple coils (%Q).
        /// </summary>
        public static string FbWriteVarObjectTypeQ
        {
            get
            {
                return ResourceManager.GetString("FbWriteVarObjectTypeQ", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write single coil.
        /// </summary>
        public static string FbWriteVarObjectTypeSingleCoil
        {
            get
            {
                return ResourceManager.GetString("FbWriteVarObjectTypeSingleCoil", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write single register.
        /// </summary>
        public static string FbWriteVarObjectTypeSingleHoldingReg
        {
            get
            {
                return ResourceManager.GetString("FbWriteVarObjectTypeSingleHoldingReg", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 12 ms.
        /// </summary>
        public static string Filterings_Filterings12Ms
        {
            get
            {
                return ResourceManager.GetString("Filterings_Filterings12Ms", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 3 ms.
        /// </summary>
        public static string Filterings_Filterings3Ms
        {
            get
            {
                return ResourceManager.GetString("Filterings_Filterings3Ms", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to No filter.
        /// </summary>
        public static string Filterings_FilteringsNoFilter
        {
            get
            {
                return ResourceManager.GetString("Filterings_FilteringsNoFilter", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Filtering.
        /// </summary>
        public static string FilteringUsage
        {
            get
            {
                return ResourceManager.GetString("FilteringUsage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Date format.
        /// </summary>
        public static string FormatDate
        {
            get
            {
                return ResourceManager.GetString("FormatDate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Time format.
        /// </summary>
        public static string FormatTime
        {
            get
            {
                return ResourceManager.GetString("FormatTime", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Freewheeling.
        /// </summary>
        public static string FreeWheeling
        {
            get
            {
                return ResourceManager.GetString("FreeWheeling", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Functional level.
        /// </summary>
        public static string FunctionnalLevel
        {
            get
            {
                return ResourceManager.GetString("FunctionnalLevel", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Gateway address.
        /// </summary>
        public static string GatewayAddress
        {
            get
            {
                return ResourceManager.GetString("GatewayAddress", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} - .
        /// </summary>
        public static string GrafcetStepIndexTemplate
        {
            get
            {
                return ResourceManager.GetString("GrafcetStepIndexTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Address.
        /// </summary>
        public static string headerAddress
        {
            get
            {
                return ResourceManager.GetString("headerAddress", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to End time.
        /// </summary>
        public static string headerEndTime
        {
            get
            {
                return ResourceManager.GetString("headerEndTime", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Frame structure.
        /// </summary>
        public static string headerFrameStructure
        {
            get
            {
                return ResourceManager.GetString("headerFrameStructure", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Scanned.
        /// </summary>
        public static string headerIsScanned
        {
            get
            {
                return ResourceManager.GetString("headerIsScanned", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Name.
        /// </summary>
        public static string headerName
        {
            get
            {
                return ResourceManager.GetString("headerName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Output bit.
        /// </summary>
        public static string headerOutputBit
        {
            get
            {
                return ResourceManager.GetString("headerOutputBit", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Reset variable.
        /// </summary>
        public static string headerResetVariable
        {
            get
            {
                return ResourceManager.GetString("headerResetVariable", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Signal frequency.
        /// </summary>
        public static string headerSignalFrequency
        {
            get
            {
                return ResourceManager.GetString("headerSignalFrequency", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Slave address.
        /// </summary>
        public static string headerSlaveAddress
        {
            get
            {
                return ResourceManager.GetString("headerSlaveAddress", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start time.
        /// </summary>
        public static string headerStartTime
        {
            get
            {
                return ResourceManager.GetString("headerStartTime", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Stop condition.
        /// </summary>
        public static string headerStopCondition
        {
            get
            {
                return ResourceManager.GetString("headerStopCondition", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Type.
        /// </summary>
        public static string headerType
        {
            get
            {
                return ResourceManager.GetString("headerType", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Help text.
        /// </summary>
        public static string HelpText
        {
            get
            {
                return ResourceManager.GetString("HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Holding registers.
        /// </summary>
        public static string HoldingRegisters
        {
            get
            {
                return ResourceManager.GetString("HoldingRegisters", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Home page.
        /// </summary>
        public static string HomePage
        {
            get
            {
                return ResourceManager.GetString("HomePage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The link {0} is not available on this controller..
        /// </summary>
        public static string InconsistentFbComLink
        {
            get
            {
                return ResourceManager.GetString("InconsistentFbComLink", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Increment.
        /// </summary>
        public static string Increment
        {
            get
            {
                return ResourceManager.GetString("Increment", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Index.
        /// </summary>
        public static string Index
        {
            get
            {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Init request unit ID.
        /// </summary>
        public static string InitRequestUnitID
        {
            get
            {
                return ResourceManager.GetString("InitRequestUnitID", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Input assembly (O-&gt;T).
        /// </summary>
        public static string InputAssemblyOriginatorTarget
        {
            get
            {
                return ResourceManager.GetString("InputAssemblyOriginatorTarget", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Input registers.
        /// </summary>
        public static string InputRegisters
        {
            get
            {
                return ResourceManager.GetString("InputRegisters", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read coils.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessReadCoils
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessReadCoils", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read discrete inputs.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessReadDiscreteInputs
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessReadDiscreteInputs", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read holding registers.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessReadHoldingRegisters
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessReadHoldingRegisters", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read input registers.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessReadInputRegisters
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessReadInputRegisters", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read/write multiple registers.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessReadWriteMultipleRegisters
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessReadWriteMultipleRegisters", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write multiple coils.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessWriteMultipleCoils
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessWriteMultipleCoils", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write multiple registers.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessWriteMultipleRegisters
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessWriteMultipleRegisters", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write single coil.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessWriteSingleCoil
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessWriteSingleCoil", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write single register.
        /// </summary>
        public static string IoScannerChannelAccessType_IoScannerChannelAccessWriteSingleRegister
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelAccessType_IoScannerChannelAccessWriteSingleRegister", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Keep last value.
        /// </summary>
        public static string IoScannerChannelErrorHandling_IoScannerChannelKeepLastValue
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelErrorHandling_IoScannerChannelKeepLastValue", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Set to zero.
        /// </summary>
        public static string IoScannerChannelErrorHandling_IoScannerChannelSetToZero
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelErrorHandling_IoScannerChannelSetToZero", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Cyclic.
        /// </summary>
        public static string IoScannerChannelTrigger_IoScannerChannelTriggerCyclic
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelTrigger_IoScannerChannelTriggerCyclic", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Rising edge.
        /// </summary>
        public static string IoScannerChannelTrigger_IoScannerChannelTriggerRisingEdge
        {
            get
            {
                return ResourceManager.GetString("IoScannerChannelTrigger_IoScannerChannelTriggerRisingEdge", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write multiple coils.
        /// </summary>
        public static string IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteMultipleCoils
        {
            get
            {
                return ResourceManager.GetString("IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteMultipleCoils", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write multiple registers.
        /// </summary>
        public static string IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteMultipleRegisters
        {
            get
            {
                return ResourceManager.GetString("IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteMultipleRegisters", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write single coil.
        /// </summary>
        public static string IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteSingleCoil
        {
            get
            {
                return ResourceManager.GetString("IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteSingleCoil", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write single register.
        /// </summary>
        public static string IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteSingleRegister
        {
            get
            {
                return ResourceManager.GetString("IoScannerInitRequestAccessType_IoScannerInitRequestAccessWriteSingleRegister", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to IP address.
        /// </summary>
        public static string IPAddress
        {
            get
            {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to IP address type.
        /// </summary>
        public static string IPAddressType
        {
            get
            {
                return ResourceManager.GetString("IPAddressType", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to BOOTP.
        /// </summary>
        public static string IpAllocationModes_ByBootp
        {
            get
            {
                return ResourceManager.GetString("IpAllocationModes_ByBootp", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to DHCP.
        /// </summary>
        public static string IpAllocationModes_ByDhcp
        {
            get
            {
                return ResourceManager.GetString("IpAllocationModes_ByDhcp", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Fixed IP address.
        /// </summary>
        public static string IpAllocationModes_FixedAddress
        {
            get
            {
                return ResourceManager.GetString("IpAllocationModes_FixedAddress", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Password protected.
        /// </summary>
        public static string IsPasswordProtected
        {
            get
            {
                return ResourceManager.GetString("IsPasswordProtected", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Password protected.
        /// </summary>
        public static string IsProtectedPassword
        {
            get
            {
                return ResourceManager.GetString("IsProtectedPassword", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0}: {1}.
        /// </summary>
        public static string KeyValueTemplate
        {
            get
            {
                return ResourceManager.GetString("KeyValueTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Addressing.
        /// </summary>
        public static string labelAddressing
        {
            get
            {
                return ResourceManager.GetString("labelAddressing", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Baud rate.
        /// </summary>
        public static string labelBaud
        {
            get
            {
                return ResourceManager.GetString("labelBaud", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Data bits.
        /// </summary>
        public static string labelDataBits
        {
            get
            {
                return ResourceManager.GetString("labelDataBits", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to First end character.
        /// </summary>
        public static string labelFirstEndCharacter
        {
            get
            {
                return ResourceManager.GetString("labelFirstEndCharacter", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Frame length received.
        /// </summary>
        public static string labelFrameLengthReceived
        {
            get
            {
                return ResourceManager.GetString("labelFrameLengthReceived", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Frame received timeout (ms).
        /// </summary>
        public static string labelFrameReceivedTimeout
        {
            get
            {
                return ResourceManager.GetString("labelFrameReceivedTimeout", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Init command.
        /// </summary>
        public static string labelInitCmd
        {
            get
            {
                return ResourceManager.GetString("labelInitCmd", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Parity.
        /// </summary>
        public static string labelParity
        {
            get
            {
                return ResourceManager.GetString("labelParity", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Physical medium.
        /// </summary>
        public static string labelPhysicalMedium
        {
            get
            {
                return ResourceManager.GetString("labelPhysicalMedium", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Polarization.
        /// </summary>
        public static string labelPolarization
        {
            get
            {
                return ResourceManager.GetString("labelPolarization", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Protocol.
        /// </summary>
        public static string labelProtocol
        {
            get
            {
                return ResourceManager.GetString("labelProtocol", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Response time.
        /// </summary>
        public static string labelResponseTime
        {
            get
            {
                return ResourceManager.GetString("labelResponseTime", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Second end character.
        /// </summary>
        public static string labelSecondEndCharacter
        {
            get
            {
                return ResourceManager.GetString("labelSecondEndCharacter", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Send frame characters.
        /// </summary>
        public static string labelSendFrameCharacter
        {
            get
            {
                return ResourceManager.GetString("labelSendFrameCharacter", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start character.
        /// </summary>
        public static string labelStartCharacter
        {
            get
            {
                return ResourceManager.GetString("labelStartCharacter", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Stop bits.
        /// </summary>
        public static string labelStopBits
        {
            get
            {
                return ResourceManager.GetString("labelStopBits", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Time between frames (ms).
        /// </summary>
        public static string labelTimeBetweenFrames
        {
            get
            {
                return ResourceManager.GetString("labelTimeBetweenFrames", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Transmission mode.
        /// </summary>
        public static string labelTransmissionMode
        {
            get
            {
                return ResourceManager.GetString("labelTransmissionMode", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} is not allocated..
        /// </summary>
        public static string LadderOperatorNonAllocatedDescriptor
        {
            get
            {
                return ResourceManager.GetString("LadderOperatorNonAllocatedDescriptor", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Add date and time.
        /// </summary>
        public static string lblAddDate
        {
            get
            {
                return ResourceManager.GetString("lblAddDate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Page index.
        /// </summary>
        public static string lblDisplayPageIndex
        {
            get
            {
                return ResourceManager.GetString("lblDisplayPageIndex", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Double word.
        /// </summary>
        public static string lblDoubleWord
        {
            get
            {
                return ResourceManager.GetString("lblDoubleWord", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Dual phase type.
        /// </summary>
        public static string lblHscDualType
        {
            get
            {
                return ResourceManager.GetString("lblHscDualType", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Mode.
        /// </summary>
        public static string lblHscMode
        {
            get
            {
                return ResourceManager.GetString("lblHscMode", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Instance.
        /// </summary>
        public static string lblInstance
        {
            get
            {
                return ResourceManager.GetString("lblInstance", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Max.
        /// </summary>
        public static string lblMax
        {
            get
            {
                return ResourceManager.GetString("lblMax", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Max. file size.
        /// </summary>
        public static string lblMaxFileSize
        {
            get
            {
                return ResourceManager.GetString("lblMaxFileSize", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Min.
        /// </summary>
        public static string lblMin
        {
            get
            {
                return ResourceManager.GetString("lblMin", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Output.
        /// </summary>
        public static string lblOutput
        {
            get
            {
                return ResourceManager.GetString("lblOutput", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Password.
        /// </summary>
        public static string lblPassword
        {
            get
            {
                return ResourceManager.GetString("lblPassword", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Preset.
        /// </summary>
        public static string lblPreset
        {
            get
            {
                return ResourceManager.GetString("lblPreset", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Output mode.
        /// </summary>
        public static string lblPtoOutputMode
        {
            get
            {
                return ResourceManager.GetString("lblPtoOutputMode", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Remote servers.
        /// </summary>
        public static string lblRemoteServers
        {
            get
            {
                return ResourceManager.GetString("lblRemoteServers", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Size.
        /// </summary>
        public static string lblSize
        {
            get
            {
                return ResourceManager.GetString("lblSize", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Time base.
        /// </summary>
        public static string lblTimeBase
        {
            get
            {
                return ResourceManager.GetString("lblTimeBase", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Time window.
        /// </summary>
        public static string lblTimeWindow
        {
            get
            {
                return ResourceManager.GetString("lblTimeWindow", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Type of HSC.
        /// </summary>
        public static string lblTypeOfHSC
        {
            get
            {
                return ResourceManager.GetString("lblTypeOfHSC", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Maintain values.
        /// </summary>
        public static string MaintainValue
        {
            get
            {
                return ResourceManager.GetString("MaintainValue", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Level 3.
        /// </summary>
        public static string ManagementLevel_ML3
        {
            get
            {
                return ResourceManager.GetString("ManagementLevel_ML3", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Level 4.
        /// </summary>
        public static string ManagementLevel_ML4
        {
            get
            {
                return ResourceManager.GetString("ManagementLevel_ML4", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Level 5.
        /// </summary>
        public static string ManagementLevel_ML5
        {
            get
            {
                return ResourceManager.GetString("ManagementLevel_ML5", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Level 6.
        /// </summary>
        public static string ManagementLevel_ML6
        {
            get
            {
                return ResourceManager.GetString("ManagementLevel_ML6", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Level 7.
        /// </summary>
        public static string ManagementLevel_ML7
        {
            get
            {
                return ResourceManager.GetString("ManagementLevel_ML7", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Max.
        /// </summary>
        public static string Max
        {
            get
            {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Min.
        /// </summary>
        public static string Min
        {
            get
            {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Modbus server disabled.
        /// </summary>
        public static string ModbusServerDisabled
        {
            get
            {
                return ResourceManager.GetString("ModbusServerDisabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Modbus server enabled.
        /// </summary>
        public static string ModbusServerEnabled
        {
            get
            {
                return ResourceManager.GetString("ModbusServerEnabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Module.
        /// </summary>
        public static string Module
        {
            get
            {
                return ResourceManager.GetString("Module", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Modules.
        /// </summary>
        public static string Modules
        {
            get
            {
                return ResourceManager.GetString("Modules", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Blending previous.
        /// </summary>
        public static string MotionStepNext_BlendingPrevious
        {
            get
            {
                return ResourceManager.GetString("MotionStepNext_BlendingPrevious", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Delay.
        /// </summary>
        public static string MotionStepNext_Delay
        {
            get
            {
                return ResourceManager.GetString("MotionStepNext_Delay", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Done.
        /// </summary>
        public static string MotionStepNext_Done
        {
            get
            {
                return ResourceManager.GetString("MotionStepNext_Done", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Probe input event.
        /// </summary>
        public static string MotionStepNext_ProbeInputEvent
        {
            get
            {
                return ResourceManager.GetString("MotionStepNext_ProbeInputEvent", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Software event.
        /// </summary>
        public static string MotionStepNext_SwEvent
        {
            get
            {
                return ResourceManager.GetString("MotionStepNext_SwEvent", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Halt.
        /// </summary>
        public static string MotionStepType_Halt
        {
            get
            {
                return ResourceManager.GetString("MotionStepType_Halt", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Move absolute.
        /// </summary>
        public static string MotionStepType_MoveAbsolute
        {
            get
            {
                return ResourceManager.GetString("MotionStepType_MoveAbsolute", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Move relative.
        /// </summary>
        public static string MotionStepType_MoveRelative
        {
            get
            {
                return ResourceManager.GetString("MotionStepType_MoveRelative", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Move velocity.
        /// </summary>
        public static string MotionStepType_MoveVelocity
        {
            get
            {
                return ResourceManager.GetString("MotionStepType_MoveVelocity", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to None.
        /// </summary>
        public static string MotionStepType_None
        {
            get
            {
                return ResourceManager.GetString("MotionStepType_None", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Set position.
        /// </summary>
        public static string MotionStepType_SetPosition
        {
            get
            {
                return ResourceManager.GetString("MotionStepType_SetPosition", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Motion task table {0} is not defined..
        /// </summary>
        public static string MotionTableNotDefined
        {
            get
            {
                return ResourceManager.GetString("MotionTableNotDefined", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to %MT{0}.
        /// </summary>
        public static string MotionTaskStepUsage
        {
            get
            {
                return ResourceManager.GetString("MotionTaskStepUsage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Network name.
        /// </summary>
        public static string NetworkName
        {
            get
            {
                return ResourceManager.GetString("NetworkName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to No.
        /// </summary>
        public static string No
        {
            get
            {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} must be greater than or equal to {1} {2}.
        /// </summary>
        public static string NotGreaterOrEqualParameterValueError
        {
            get
            {
                return ResourceManager.GetString("NotGreaterOrEqualParameterValueError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} must be greater than {1} {2}.
        /// </summary>
        public static string NotGreaterParameterValueError
        {
            get
            {
                return ResourceManager.GetString("NotGreaterParameterValueError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} must be less than or equal to {1} {2}.
        /// </summary>
        public static string NotLessOrEqualParameterValueError
        {
            get
            {
                return ResourceManager.GetString("NotLessOrEqualParameterValueError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} must be less than {1} {2}.
        /// </summary>
        public static string NotLessParameterValueError
        {
            get
            {
                return ResourceManager.GetString("NotLessParameterValueError", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} must be between {1}{2} and {3} {4}.
        /// </summary>
        public static string OutOfRangeParameterValueError1
        {
            get
            {
                return ResourceManager.GetString("OutOfRangeParameterValueError1", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Output assembly (T-&gt;O).
        /// </summary>
        public static string OutputAssemblyTargetOriginator
        {
            get
            {
                return ResourceManager.GetString("OutputAssemblyTargetOriginator", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Page title.
        /// </summary>
        public static string PageTitle
        {
            get
            {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to ({0}).
        /// </summary>
        public static string ParenthesisTemplate
        {
            get
            {
                return ResourceManager.GetString("ParenthesisTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Even.
        /// </summary>
        public static string Parity_ParityEven
        {
            get
            {
                return ResourceManager.GetString("Parity_ParityEven", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to None.
        /// </summary>
        public static string Parity_ParityNone
        {
            get
            {
                return ResourceManager.GetString("Parity_ParityNone", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Odd.
        /// </summary>
        public static string Parity_ParityOdd
        {
            get
            {
                return ResourceManager.GetString("Parity_ParityOdd", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Period.
        /// </summary>
        public static string Period
        {
            get
            {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Periodic.
        /// </summary>
        public static string Periodic
        {
            get
            {
                return ResourceManager.GetString("Periodic", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to RS-232.
        /// </summary>
        public static string PhysicalMedium_PhysicalMediumRs232
        {
            get
            {
                return ResourceManager.GetString("PhysicalMedium_PhysicalMediumRs232", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to RS-485.
        /// </summary>
        public static string PhysicalMedium_PhysicalMediumRs485
        {
            get
            {
                return ResourceManager.GetString("PhysicalMedium_PhysicalMediumRs485", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to AT.
        /// </summary>
        public static string PidTypeEnum_At
        {
            get
            {
                return ResourceManager.GetString("PidTypeEnum_At", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to AT + PID.
        /// </summary>
        public static string PidTypeEnum_AtPid
        {
            get
            {
                return ResourceManager.GetString("PidTypeEnum_AtPid", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Not configured.
        /// </summary>
        public static string PidTypeEnum_NotConfigured
        {
            get
            {
                return ResourceManager.GetString("PidTypeEnum_NotConfigured", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to PID.
        /// </summary>
        public static string PidTypeEnum_Pid
        {
            get
            {
                return ResourceManager.GetString("PidTypeEnum_Pid", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Word address.
        /// </summary>
        public static string PidTypeEnum_WordAddress
        {
            get
            {
                return ResourceManager.GetString("PidTypeEnum_WordAddress", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} - .
        /// </summary>
        public static string PouIndexTemplate
        {
            get
            {
                return ResourceManager.GetString("PouIndexTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0}.
        /// </summary>
        public static string PouIndexWithoutNameTemplate
        {
            get
            {
                return ResourceManager.GetString("PouIndexWithoutNameTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to POUs.
        /// </summary>
        public static string PouList
        {
            get
            {
                return ResourceManager.GetString("PouList", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Programming protocol disabled.
        /// </summary>
        public static string ProgrammingProtocolDisabled
        {
            get
            {
                return ResourceManager.GetString("ProgrammingProtocolDisabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Programming protocol enabled.
        /// </summary>
        public static string ProgrammingProtocolEnabled
        {
            get
            {
                return ResourceManager.GetString("ProgrammingProtocolEnabled", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to None.
        /// </summary>
        public static string Protocol_None
        {
            get
            {
                return ResourceManager.GetString("Protocol_None", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to ASCII.
        /// </summary>
        public static string Protocol_ProtocolAscii
        {
            get
            {
                return ResourceManager.GetString("Protocol_ProtocolAscii", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Remote display.
        /// </summary>
        public static string Protocol_ProtocolDisplay
        {
            get
            {
                return ResourceManager.GetString("Protocol_ProtocolDisplay", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Modbus serial I/O scanner.
        /// </summary>
        public static string Protocol_ProtocolIoScanner
        {
            get
            {
                return ResourceManager.GetString("Protocol_ProtocolIoScanner", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Modbus.
        /// </summary>
        public static string Protocol_ProtocolModbus
        {
            get
            {
                return ResourceManager.GetString("Protocol_ProtocolModbus", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to None.
        /// </summary>
        public static string PtoAxisNone
        {
            get
            {
                return ResourceManager.GetString("PtoAxisNone", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Aborting.
        /// </summary>
        public static string PtoBufferModeAborting
        {
            get
            {
                return ResourceManager.GetString("PtoBufferModeAborting", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Blending previous.
        /// </summary>
        public static string PtoBufferModeBlendingPrevious
        {
            get
            {
                return ResourceManager.GetString("PtoBufferModeBlendingPrevious", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Buffered.
        /// </summary>
        public static string PtoBufferModeBuffered
        {
            get
            {
                return ResourceManager.GetString("PtoBufferModeBuffered", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Buffered with delay.
        /// </summary>
        public static string PtoBufferModeBufferedDelay
        {
            get
            {
                return ResourceManager.GetString("PtoBufferModeBufferedDelay", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start on trigger.
        /// </summary>
        public static string PtoBufferModeTrigger
        {
            get
            {
                return ResourceManager.GetString("PtoBufferModeTrigger", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Negative.
        /// </summary>
        public static string PtoDirectionMcNegativeDirection
        {
            get
            {
                return ResourceManager.GetString("PtoDirectionMcNegativeDirection", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Positive.
        /// </summary>
        public static string PtoDirectionMcPositiveDirection
        {
            get
            {
                return ResourceManager.GetString("PtoDirectionMcPositiveDirection", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Fast stop deceleration.
        /// </summary>
        public static string PtoFastStopDecelerationToolTip
        {
            get
            {
                return ResourceManager.GetString("PtoFastStopDecelerationToolTip", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Long reference.
        /// </summary>
        public static string PtoHomeModeLongReference
        {
            get
            {
                return ResourceManager.GetString("PtoHomeModeLongReference", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Position setting.
        /// </summary>
        public static string PtoHomeModePositionSetting
        {
            get
            {
                return ResourceManager.GetString("PtoHomeModePositionSetting", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Short reference without reversal.
        /// </summary>
        public static string PtoHomeModeShortReferenceNoReversal
        {
            get
            {
                return ResourceManager.GetString("PtoHomeModeShortReferenceNoReversal", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Short reference with reversal.
        /// </summary>
        public static string PtoHomeModeShortReferenceReversal
        {
            get
            {
                return ResourceManager.GetString("PtoHomeModeShortReferenceReversal", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Short reference with Z phase.
        /// </summary>
        public static string PtoHomeModeShortReferenceWithZPhase
        {
            get
            {
                return ResourceManager.GetString("PtoHomeModeShortReferenceWithZPhase", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Max. acceleration.
        /// </summary>
        public static string PtoMaxAcceleration
        {
            get
            {
                return ResourceManager.GetString("PtoMaxAcceleration", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Maximum acceleration.
        /// </summary>
        public static string PtoMaxAccelerationToolTip
        {
            get
            {
                return ResourceManager.GetString("PtoMaxAccelerationToolTip", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Max. deceleration.
        /// </summary>
        public static string PtoMaxDeceleration
        {
            get
            {
                return ResourceManager.GetString("PtoMaxDeceleration", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Maximum deceleration.
        /// </summary>
        public static string PtoMaxDecelerationToolTip
        {
            get
            {
                return ResourceManager.GetString("PtoMaxDecelerationToolTip", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Max. velocity.
        /// </summary>
        public static string PtoMaxVelocity
        {
            get
            {
                return ResourceManager.GetString("PtoMaxVelocity", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Maximum velocity.
        /// </summary>
        public static string PtoMaxVelocityLabel
        {
            get
            {
                return ResourceManager.GetString("PtoMaxVelocityLabel", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to None.
        /// </summary>
        public static string PtoMotionTaskTableNone
        {
            get
            {
                return ResourceManager.GetString("PtoMotionTaskTableNone", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Actual velocity.
        /// </summary>
        public static string PtoParameterActualVelocity
        {
            get
            {
                return ResourceManager.GetString("PtoParameterActualVelocity", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Commanded position.
        /// </summary>
        public static string PtoParameterCommandedPosition
        {
            get
            {
                return ResourceManager.GetString("PtoParameterCommandedPosition", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Commanded velocity.
        /// </summary>
        public static string PtoParameterCommandedVelocity
        {
            get
            {
                return ResourceManager.GetString("PtoParameterCommandedVelocity", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Delay.
        /// </summary>
        public static string PtoParameterDelay
        {
            get
            {
                return ResourceManager.GetString("PtoParameterDelay", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enable negative direction.
        /// </summary>
        public static string PtoParameterEnableDirNeg
        {
            get
            {
                return ResourceManager.GetString("PtoParameterEnableDirNeg", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enable positive direction.
        /// </summary>
        public static string PtoParameterEnableDirPos
        {
            get
            {
                return ResourceManager.GetString("PtoParameterEnableDirPos", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enable negative software limit.
        /// </summary>
        public static string PtoParameterEnableLimitNeg
        {
            get
            {
                return ResourceManager.GetString("PtoParameterEnableLimitNeg", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Enable positive software limit.
        /// </summary>
        public static string PtoParameterEnableLimitPos
        {
            get
            {
                return ResourceManager.GetString("PtoParameterEnableLimitPos", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Maximum acceleration.
        /// </summary>
        public static string PtoParameterMaxAccelerationAppl
        {
            get
            {
                return ResourceManager.GetString("PtoParameterMaxAccelerationAppl", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Maximum deceleration.
        /// </summary>
        public static string PtoParameterMaxDecelerationAppl
        {
            get
            {
                return ResourceManager.GetString("PtoParameterMaxDecelerationAppl", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Maximum velocity.
        /// </summary>
        public static string PtoParameterMaxVelocityAppl
        {
            get
            {
                return ResourceManager.GetString("PtoParameterMaxVelocityAppl", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Negative software limit.
        /// </summary>
        public static string PtoParameterSWLimitNeg
        {
            get
            {
                return ResourceManager.GetString("PtoParameterSWLimitNeg", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Positive software limit.
        /// </summary>
        public static string PtoParameterSWLimitPos
        {
            get
            {
                return ResourceManager.GetString("PtoParameterSWLimitPos", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Software limits.
        /// </summary>
        public static string PtoSoftwareLimits
        {
            get
            {
                return ResourceManager.GetString("PtoSoftwareLimits", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start velocity.
        /// </summary>
        public static string PtoStartVelocityLabel
        {
            get
            {
                return ResourceManager.GetString("PtoStartVelocityLabel", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Stop velocity.
        /// </summary>
        public static string PtoStopVelocityLabel
        {
            get
            {
                return ResourceManager.GetString("PtoStopVelocityLabel", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to FIFO.
        /// </summary>
        public static string RegisterTypeEnum_Fifo
        {
            get
            {
                return ResourceManager.GetString("RegisterTypeEnum_Fifo", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to LIFO.
        /// </summary>
        public static string RegisterTypeEnum_Lifo
        {
            get
            {
                return ResourceManager.GetString("RegisterTypeEnum_Lifo", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Rung {0} - .
        /// </summary>
        public static string RungIndexTemplateLong
        {
            get
            {
                return ResourceManager.GetString("RungIndexTemplateLong", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Rung {0}.
        /// </summary>
        public static string RungIndexTemplateShort
        {
            get
            {
                return ResourceManager.GetString("RungIndexTemplateShort", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Run/Stop.
        /// </summary>
        public static string RunStopUsage
        {
            get
            {
                return ResourceManager.GetString("RunStopUsage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Scan mode.
        /// </summary>
        public static string ScanMode
        {
            get
            {
                return ResourceManager.GetString("ScanMode", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to No device.
        /// </summary>
        public static string SerialLineConfigurationNoDevice
        {
            get
            {
                return ResourceManager.GetString("SerialLineConfigurationNoDevice", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to SR{0}.
        /// </summary>
        public static string SrNumberTemplate
        {
            get
            {
                return ResourceManager.GetString("SrNumberTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Starting mode.
        /// </summary>
        public static string StartingMode
        {
            get
            {
                return ResourceManager.GetString("StartingMode", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start in previous state.
        /// </summary>
        public static string StartingModes_StartAsPreviousState
        {
            get
            {
                return ResourceManager.GetString("StartingModes_StartAsPreviousState", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start in run (forced).
        /// </summary>
        public static string StartingModes_StartAutoRunForced
        {
            get
            {
                return ResourceManager.GetString("StartingModes_StartAutoRunForced", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start in run.
        /// </summary>
        public static string StartingModes_StartInRun
        {
            get
            {
                return ResourceManager.GetString("StartingModes_StartInRun", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Start in stop.
        /// </summary>
        public static string StartingModes_StartInStop
        {
            get
            {
                return ResourceManager.GetString("StartingModes_StartInStop", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 1.
        /// </summary>
        public static string StopBits_StopBits1
        {
            get
            {
                return ResourceManager.GetString("StopBits_StopBits1", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 2.
        /// </summary>
        public static string StopBits_StopBits2
        {
            get
            {
                return ResourceManager.GetString("StopBits_StopBits2", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to String end character.
        /// </summary>
        public static string StringEndChar
        {
            get
            {
                return ResourceManager.GetString("StringEndChar", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to CR.
        /// </summary>
        public static string StringEndChars_CR
        {
            get
            {
                return ResourceManager.GetString("StringEndChars_CR", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to LF.
        /// </summary>
        public static string StringEndChars_LF
        {
            get
            {
                return ResourceManager.GetString("StringEndChars_LF", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to NULL.
        /// </summary>
        public static string StringEndChars_NULL
        {
            get
            {
                return ResourceManager.GetString("StringEndChars_NULL", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Subnet mask.
        /// </summary>
        public static string SubnetMask
        {
            get
            {
                return ResourceManager.GetString("SubnetMask", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Supplied (mA).
        /// </summary>
        public static string SuppliedAmpsHeader
        {
            get
            {
                return ResourceManager.GetString("SuppliedAmpsHeader", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Symbol.
        /// </summary>
        public static string Symbol
        {
            get
            {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Bar graph.
        /// </summary>
        public static string TemplateTypeBarGraph
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeBarGraph", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Control table.
        /// </summary>
        public static string TemplateTypeCtrlTable
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeCtrlTable", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Single control table.
        /// </summary>
        public static string TemplateTypeCtrlTableMono
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeCtrlTableMono", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Double bar graph.
        /// </summary>
        public static string TemplateTypeDoubleBargraph
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeDoubleBargraph", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Empty page.
        /// </summary>
        public static string TemplateTypeEmptyPage
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeEmptyPage", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Empty template.
        /// </summary>
        public static string TemplateTypeEmptyTemplate
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeEmptyTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Menu.
        /// </summary>
        public static string TemplateTypeMenu
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeMenu", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Monitor.
        /// </summary>
        public static string TemplateTypeMonitor
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeMonitor", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to VU meter.
        /// </summary>
        public static string TemplateTypeVuMeter
        {
            get
            {
                return ResourceManager.GetString("TemplateTypeVuMeter", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to hh:mm (12 h).
        /// </summary>
        public static string TimeFormat_H12M
        {
            get
            {
                return ResourceManager.GetString("TimeFormat_H12M", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to hh:mm:ss (12 h).
        /// </summary>
        public static string TimeFormat_H12MS
        {
            get
            {
                return ResourceManager.GetString("TimeFormat_H12MS", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to hh:mm (24 h).
        /// </summary>
        public static string TimeFormat_H24M
        {
            get
            {
                return ResourceManager.GetString("TimeFormat_H24M", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to hh:mm:ss (24 h).
        /// </summary>
        public static string TimeFormat_H24MS
        {
            get
            {
                return ResourceManager.GetString("TimeFormat_H24MS", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to N/A.
        /// </summary>
        public static string TimeFormat_N_A
        {
            get
            {
                return ResourceManager.GetString("TimeFormat_N_A", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 100 ms.
        /// </summary>
        public static string TimerTimeBaseEnum_OneHundredMilliSeconds
        {
            get
            {
                return ResourceManager.GetString("TimerTimeBaseEnum_OneHundredMilliSeconds", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 1 ms.
        /// </summary>
        public static string TimerTimeBaseEnum_OneMilliSeconds
        {
            get
            {
                return ResourceManager.GetString("TimerTimeBaseEnum_OneMilliSeconds", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 1 min.
        /// </summary>
        public static string TimerTimeBaseEnum_OneMinute
        {
            get
            {
                return ResourceManager.GetString("TimerTimeBaseEnum_OneMinute", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 1 s.
        /// </summary>
        public static string TimerTimeBaseEnum_OneSecond
        {
            get
            {
                return ResourceManager.GetString("TimerTimeBaseEnum_OneSecond", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 10 ms.
        /// </summary>
        public static string TimerTimeBaseEnum_TenMilliSeconds
        {
            get
            {
                return ResourceManager.GetString("TimerTimeBaseEnum_TenMilliSeconds", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to TOF.
        /// </summary>
        public static string TimerTypeEnum_TOF
        {
            get
            {
                return ResourceManager.GetString("TimerTypeEnum_TOF", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to TON.
        /// </summary>
        public static string TimerTypeEnum_TON
        {
            get
            {
                return ResourceManager.GetString("TimerTypeEnum_TON", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to TP.
        /// </summary>
        public static string TimerTypeEnum_TP
        {
            get
            {
                return ResourceManager.GetString("TimerTypeEnum_TP", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Abort trigger (PTO).
        /// </summary>
        public static string tooltipAbortTriggerPto
        {
            get
            {
                return ResourceManager.GetString("tooltipAbortTriggerPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Data logging.
        /// </summary>
        public static string tooltipDataLogging
        {
            get
            {
                return ResourceManager.GetString("tooltipDataLogging", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Halt (PTO).
        /// </summary>
        public static string tooltipHaltPto
        {
            get
            {
                return ResourceManager.GetString("tooltipHaltPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Home (PTO).
        /// </summary>
        public static string tooltipHomePto
        {
            get
            {
                return ResourceManager.GetString("tooltipHomePto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Jog (drive).
        /// </summary>
        public static string tooltipJogAtv
        {
            get
            {
                return ResourceManager.GetString("tooltipJogAtv", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Motion task (PTO).
        /// </summary>
        public static string tooltipMotionTaskPto
        {
            get
            {
                return ResourceManager.GetString("tooltipMotionTaskPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Move absolute (PTO).
        /// </summary>
        public static string tooltipMoveAbsolutePto
        {
            get
            {
                return ResourceManager.GetString("tooltipMoveAbsolutePto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Move relative (PTO).
        /// </summary>
        public static string tooltipMoveRelativePto
        {
            get
            {
                return ResourceManager.GetString("tooltipMoveRelativePto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Move velocity (drive).
        /// </summary>
        public static string tooltipMoveVelAtv
        {
            get
            {
                return ResourceManager.GetString("tooltipMoveVelAtv", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Move velocity (PTO).
        /// </summary>
        public static string tooltipMoveVelocityPto
        {
            get
            {
                return ResourceManager.GetString("tooltipMoveVelocityPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Power (drive).
        /// </summary>
        public static string tooltipPowerAtv
        {
            get
            {
                return ResourceManager.GetString("tooltipPowerAtv", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Power (PTO).
        /// </summary>
        public static string tooltipPowerPto
        {
            get
            {
                return ResourceManager.GetString("tooltipPowerPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read actual position (PTO).
        /// </summary>
        public static string tooltipReadActualPositionPto
        {
            get
            {
                return ResourceManager.GetString("tooltipReadActualPositionPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read actual velocity (PTO).
        /// </summary>
        public static string tooltipReadActualVelocityPto
        {
            get
            {
                return ResourceManager.GetString("tooltipReadActualVelocityPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read axis error (PTO).
        /// </summary>
        public static string tooltipReadAxisErrorPto
        {
            get
            {
                return ResourceManager.GetString("tooltipReadAxisErrorPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read motion state (drive).
        /// </summary>
        public static string tooltipReadMotionStateAtv
        {
            get
            {
                return ResourceManager.GetString("tooltipReadMotionStateAtv", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read motion state (PTO).
        /// </summary>
        public static string tooltipReadMotionStatePto
        {
            get
            {
                return ResourceManager.GetString("tooltipReadMotionStatePto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read parameter (PTO).
        /// </summary>
        public static string tooltipReadParameterPto
        {
            get
            {
                return ResourceManager.GetString("tooltipReadParameterPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read status (drive).
        /// </summary>
        public static string tooltipReadStatusAtv
        {
            get
            {
                return ResourceManager.GetString("tooltipReadStatusAtv", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read status (PTO).
        /// </summary>
        public static string tooltipReadStsPto
        {
            get
            {
                return ResourceManager.GetString("tooltipReadStsPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Read variables.
        /// </summary>
        public static string tooltipReadVarBasic
        {
            get
            {
                return ResourceManager.GetString("tooltipReadVarBasic", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Reset (drive).
        /// </summary>
        public static string tooltipResetAtv
        {
            get
            {
                return ResourceManager.GetString("tooltipResetAtv", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Reset (PTO).
        /// </summary>
        public static string tooltipResetPto
        {
            get
            {
                return ResourceManager.GetString("tooltipResetPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Schedule block.
        /// </summary>
        public static string tooltipRtcFunctionBlock
        {
            get
            {
                return ResourceManager.GetString("tooltipRtcFunctionBlock", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Send/receive messages.
        /// </summary>
        public static string tooltipSendRecvMsgBasic
        {
            get
            {
                return ResourceManager.GetString("tooltipSendRecvMsgBasic", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Send/receive SMS.
        /// </summary>
        public static string tooltipSendRecvSMS
        {
            get
            {
                return ResourceManager.GetString("tooltipSendRecvSMS", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Set position (PTO).
        /// </summary>
        public static string tooltipSetPositionPto
        {
            get
            {
                return ResourceManager.GetString("tooltipSetPositionPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Stop (drive).
        /// </summary>
        public static string tooltipStopAtv
        {
            get
            {
                return ResourceManager.GetString("tooltipStopAtv", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Stop (PTO).
        /// </summary>
        public static string tooltipStopPto
        {
            get
            {
                return ResourceManager.GetString("tooltipStopPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Touch probe (PTO).
        /// </summary>
        public static string tooltipTouchProbePto
        {
            get
            {
                return ResourceManager.GetString("tooltipTouchProbePto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write parameter (PTO).
        /// </summary>
        public static string tooltipWriteParameterPto
        {
            get
            {
                return ResourceManager.GetString("tooltipWriteParameterPto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write/read variables.
        /// </summary>
        public static string tooltipWriteReadVarBasic
        {
            get
            {
                return ResourceManager.GetString("tooltipWriteReadVarBasic", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write variables.
        /// </summary>
        public static string tooltipWriteVarBasic
        {
            get
            {
                return ResourceManager.GetString("tooltipWriteVarBasic", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Transfer rate.
        /// </summary>
        public static string TransferRate
        {
            get
            {
                return ResourceManager.GetString("TransferRate", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 1000 Mbit/s.
        /// </summary>
        public static string TransfertRates_TransfertRate1000Mb
        {
            get
            {
                return ResourceManager.GetString("TransfertRates_TransfertRate1000Mb", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 100 Mbit/s.
        /// </summary>
        public static string TransfertRates_TransfertRate100Mb
        {
            get
            {
                return ResourceManager.GetString("TransfertRates_TransfertRate100Mb", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to 10 Mbit/s.
        /// </summary>
        public static string TransfertRates_TransfertRate10Mb
        {
            get
            {
                return ResourceManager.GetString("TransfertRates_TransfertRate10Mb", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Auto.
        /// </summary>
        public static string TransfertRates_TransfertRateAuto
        {
            get
            {
                return ResourceManager.GetString("TransfertRates_TransfertRateAuto", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Transition {0} - .
        /// </summary>
        public static string TransitionIndexTemplateLong
        {
            get
            {
                return ResourceManager.GetString("TransitionIndexTemplateLong", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Transition {0}.
        /// </summary>
        public static string TransitionIndexTemplateShort
        {
            get
            {
                return ResourceManager.GetString("TransitionIndexTemplateShort", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to ASCII.
        /// </summary>
        public static string TransmissionMode_TransmissionModeAscii
        {
            get
            {
                return ResourceManager.GetString("TransmissionMode_TransmissionModeAscii", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to RTU.
        /// </summary>
        public static string TransmissionMode_TransmissionModeRtu
        {
            get
            {
                return ResourceManager.GetString("TransmissionMode_TransmissionModeRtu", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Both edges.
        /// </summary>
        public static string TriggerEventTypeEnum_BothEdges
        {
            get
            {
                return ResourceManager.GetString("TriggerEventTypeEnum_BothEdges", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Falling edge.
        /// </summary>
        public static string TriggerEventTypeEnum_FallingEdge
        {
            get
            {
                return ResourceManager.GetString("TriggerEventTypeEnum_FallingEdge", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Not used.
        /// </summary>
        public static string TriggerEventTypeEnum_NotUsed
        {
            get
            {
                return ResourceManager.GetString("TriggerEventTypeEnum_NotUsed", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Rising edge.
        /// </summary>
        public static string TriggerEventTypeEnum_RisingEdge
        {
            get
            {
                return ResourceManager.GetString("TriggerEventTypeEnum_RisingEdge", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Type.
        /// </summary>
        public static string Type
        {
            get
            {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The link {0} is not allowed for {1}..
        /// </summary>
        public static string UnauthorizedFbComLink
        {
            get
            {
                return ResourceManager.GetString("UnauthorizedFbComLink", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Unit.
        /// </summary>
        public static string Unit
        {
            get
            {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Unit ID.
        /// </summary>
        public static string UnitId
        {
            get
            {
                return ResourceManager.GetString("UnitId", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to ms.
        /// </summary>
        public static string UnitMilliseconds
        {
            get
            {
                return ResourceManager.GetString("UnitMilliseconds", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The value {0} of {1} is not supported by {2}..
        /// </summary>
        public static string UnsupportedFbParameterValue
        {
            get
            {
                return ResourceManager.GetString("UnsupportedFbParameterValue", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to The value {0} of {1} is not supported by {2} at this functional level..
        /// </summary>
        public static string UnsupportedFbParameterValueForThisFL
        {
            get
            {
                return ResourceManager.GetString("UnsupportedFbParameterValueForThisFL", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Used (mA).
        /// </summary>
        public static string UsedAmpsHeader
        {
            get
            {
                return ResourceManager.GetString("UsedAmpsHeader", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Variable.
        /// </summary>
        public static string Variable
        {
            get
            {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Watchdog.
        /// </summary>
        public static string Watchdog
        {
            get
            {
                return ResourceManager.GetString("Watchdog", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Write access.
        /// </summary>
        public static string WriteAccess
        {
            get
            {
                return ResourceManager.GetString("WriteAccess", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Yes.
        /// </summary>
        public static string Yes
        {
            get
            {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
