using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.FontsDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.Tools;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabelsDefinitionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// Class KP_Application mapping binary file HMIProject
    /// </summary>
    [Serializable]
    public class KP_Application : KP_Base
    {
        /// <summary>
        /// The Setup menu page index
        /// </summary>
        private const Byte SetupMenuPageIndex = 12;

        /// <summary>
        /// These backing fields let the setters raise a change notification only when the value
        /// really changes.
        /// </summary>
        private Byte _homePageIndex;

        private Byte _multilingualSupport;

        /// <summary>
        /// Gets or sets the actions.
        /// </summary>
        /// <value>The actions.</value>
        [DataMember]
        public ObservableCollection<KP_Action> Actions { get; set; }

        /// <summary>
        /// Gets or sets the pages.
        /// </summary>
        /// <value>The pages.</value>
        [DataMember]
        public ObservableCollection<KP_Page> Pages { get; set; }

        /// <summary>
        /// Gets or sets the monitoring zone.
        /// </summary>
        /// <value>The monitoring zone.</value>
        [DataMember]
        public KP_Zone MonitoringZone { get; set; }

        /// <summary>
        /// Gets or sets the alarm zone.
        /// </summary>
        /// <value>The alarm zone.</value>
        [DataMember]
        public KP_Zone AlarmZone { get; set; }

        /// <summary>
        /// Gets or sets the alarm history zone.
        /// </summary>
        /// <value>The alarm history zone.</value>
        [DataMember]
        public KP_Zone AlarmHistoryZone { get; set; }

        /// <summary>
        /// Gets or sets the alarm bits.
        /// </summary>
        /// <value>The alarm bits.</value>
        [DataMember]
        public ObservableCollection<KP_Alarm> AlarmBits { get; set; }

        /// <summary>
        /// This is computed from the management level of the current project: 0xDD010400 if step 3
        /// is supported, otherwise 0xDD010000 if step 1 is supported, otherwise 0.
        /// </summary>
        [DataMember]
        public UInt32 LabelVersion
        {
            get
            {
                return JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel.Supports.SupportsDisplayStep3(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel) ? 0xDD010400u : JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel.Supports.SupportsDisplayStep1(SoMachineBasicContext.Instance.CurrentProject.ManagementLevel)?0xDD010000u:0;
            }
            // The empty setter lets data-contract deserialization assign the value, and the getter
            // always ignores what was assigned.
            set { }// Do not delete ! Need it for deserialization ! 
        } 
        
        [DataMember]
        public UInt32 BitmapVersion 
        {
            // This is fixed whatever value was loaded.
            get { return 0xDD010000u; }
            set { }// Do not delete ! Need it for deserialization ! 
        }

        /// <summary>
        /// Gets or sets the screen definition file.
        /// </summary>
        [DataMember]
        public ScreenDefinitionFile.ScreenFile ScreenDefinitionFile { get; set; }

        /// <summary>
        /// Gets or sets the user labels file.
        /// </summary>
        /// <value>
        /// The user labels file.
        /// </value>
        [DataMember]
        public UserLabelsFile UserLabelsDefinitionFile { get; set; }

        /// <summary>
        /// Gets or sets the user fonts definition file.
        /// </summary>
        /// <value>
        /// The user fonts file.
        /// </value>
        [DataMember]
        public UserFontsFile UserFontsDefinitionFile { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        [XmlIgnore]
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the version of the HmiProject File
        /// </summary>
        [DataMember]
        public uint Version { get; set; }

        /// <summary>
        /// Gets or sets the format of date
        /// </summary>
        [DataMember]
        public DateFormat DateFormat { get; set; }

        /// <summary>
        /// Gets or sets the format of hours and minutes
        /// </summary>
        [DataMember]
        public TimeFormat TimeFormat { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        /// <value>The password.</value>
        [DataMember]
        public UInt16 Password { get; set; }

        /// <summary>
        /// Gets or sets the setup protection
        /// </summary>
        [DataMember]
        public Boolean IsSetupAppProtected { get; set; }

        /// <summary>
        /// Gets or sets the F1 key.
        /// </summary>
        [XmlIgnore]
        public string F1Key{ get; set; }

        /// <summary>
        /// Gets or sets the F2 key.
        /// </summary>
        [XmlIgnore]
        public string F2Key { get; set; }

        /// <summary>
        /// Home page index
        /// </summary>
        public Byte HomePageIndex
        {
            get { return _homePageIndex; }
            set
            {
                if (_homePageIndex != value)
                {
                    _homePageIndex = value;
                    RaisePropertyChanged("HomePageIndex", true, true);
                }
            }
        }

        /// <summary>
        /// Multilingual support
        /// </summary>
        public Byte MultilingualSupport
        {
            get { return _multilingualSupport; }
            set
            {
                if (_multilingualSupport != value)
                {
                    _multilingualSupport = value;
                    RaisePropertyChanged("MultilingualSupport", true, true);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KP_Application"/> class.
        /// </summary>
        public KP_Application()
        {
            // These defaults apply to a new application and are replaced by Load or by import.
            Language = "fr";

            DateFormat = DateFormat.DMY;
            TimeFormat = TimeFormat.H24MS;
            byte[] randomBytes = new byte[4];
            using (RandomNumberGenerator randomGenerator = RandomNumberGenerator.Create())
                randomGenerator.GetBytes(randomBytes);
            // The password is a random number from 1 to 9999. For example, a random value of 20000
            // gives 1 + 20000 % 9999 = 1 + 2 = 3.
            Password = (UInt16)(1 + BitConverter.ToUInt32(randomBytes, 0) % 9999);
            IsSetupAppProtected = true;

            // Create the item to avoid null reference
            Actions = new ObservableCollection<KP_Action>();
            Pages = new ObservableCollection<KP_Page>();
            AlarmBits = new ObservableCollection<KP_Alarm>();
            ScreenDefinitionFile = new ScreenDefinitionFile.ScreenFile();
            // A new application opens on the setup menu page.
            HomePageIndex = SetupMenuPageIndex;
            UserLabelsDefinitionFile = new UserLabelsFile();
            UserFontsDefinitionFile = new UserFontsFile();
        }

        /// <summary>
        /// The serializers are singletons whose collected structures survive between exports, so
        /// this must be called before a fresh export or import.
        /// </summary>
        public void ClearAllSerializer()
        {
            KP_PageSerializer.Instance.Clear();
            KP_ZoneSerializer.Instance.Clear();
            KP_ObjectSerializer.Instance.Clear();
            KP_AttributeSerializer.Instance.Clear();
            KP_DataObjectSerializer.Instance.Clear();
            KP_TextSerializer.Instance.Clear(); 
            KP_LabelSerializer.Instance.Clear();
            KP_ImageSerializer.Instance.Clear();
            KP_IOSerializer.Instance.Clear();
            KP_MemorySerializer.Instance.Clear();
            KP_BitValueSerializer.Instance.Clear();
            KP_WordValueSerializer.Instance.Clear();
            KP_PageParameterSerializer.Instance.Clear();
            KP_FunctionSerializer.Instance.Clear();
            KP_TemporaryVariableSerializer.Instance.Clear();
            KP_TemporaryStrVariableSerializer.Instance.Clear();
            KP_GraphSerializer.Instance.Clear();
            KP_ActionSerializer.Instance.Clear();
            KP_NavigationSerializer.Instance.Clear();
            KP_AlarmSerializer.Instance.Clear();
            KP_DateSystemSerializer.Instance.Clear();
            KP_DataObjectConfSerializer.Instance.Clear();
            KP_AllocatedConfSerializer.Instance.Clear();
            KP_ZoneMemorySerializer.Instance.Clear();
            KP_DataObjectMemorySerializer.Instance.Clear();
            KP_AllocatedMemorySerializer.Instance.Clear();

            // The helper's own state is cleared after all the serializers.
            KpApplicationSerializerHelper.Clear();
        }

        /// <summary>
        /// Sets the dirty to False.
        /// </summary>
        public override void SetDeepClean()
        {
            // Only actions, pages and alarm bits are walked; the zones and definition files are
            // not cleaned here.
            SetClean();
            if (Actions != null)
                foreach (KP_Action action in Actions)
                    action.SetDeepClean();

            if (Pages != null)
                foreach (KP_Page page in Pages)
                    page.SetDeepClean();

            if (AlarmBits != null)
                foreach (KP_Alarm alarm in AlarmBits)
                    alarm.SetDeepClean();
        }

        /// <summary>
        /// Determines whether this instance is deep dirty.
        /// </summary>
        /// <returns><c>true</c> if this instance is deep dirty; otherwise, <c>false</c>.</returns>
        public override bool IsDeepDirty()
        {
            // True if this object or any action, page or alarm bit is dirty. Zones are not
            // checked.
            if (Dirty)
                return true;

            if (Actions != null)
                if (Actions.Any(action => action.IsDeepDirty()))
                    return true;

            if (Pages != null)
                if (Pages.Any(page => page.IsDeepDirty()))
                    return true;

            if (AlarmBits != null)
                if (AlarmBits.Any(alarm => alarm.IsDeepDirty()))
                    return true;

            return false;
        }

        /// <summary>
        /// Determines whether this instance is local deep dirty.
        /// </summary>
        /// <returns><c>true</c> if this instance is local deep dirty; otherwise, <c>false</c>.</returns>
        public override bool IsLocalDeepDirty()
        {
            // This mirrors IsDeepDirty but uses the local dirty flags.
            if (LocalDirty)
                return true;

            if (Actions != null)
                if (Actions.Any(action => action.IsLocalDeepDirty()))
                    return true;

            if (Pages != null)
                if (Pages.Any(page => page.IsLocalDeepDirty()))
                    return true;

            if (AlarmBits != null)
                if (AlarmBits.Any(alarm => alarm.IsLocalDeepDirty()))
                    return true;

            return false;
        }

        /// <summary>
        /// This mirrors SetDeepClean but uses the local dirty flags.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            if (Actions != null)
                foreach (KP_Action action in Actions)
                    action.SetLocalDeepClean();

            if (Pages != null)
                foreach (KP_Page page in Pages)
                    page.SetLocalDeepClean();

            if (AlarmBits != null)
                foreach (KP_Alarm alarm in AlarmBits)
                    alarm.SetLocalDeepClean();
        }

        /// <summary>
        /// The collections and zones are taken by reference, not copied, so the source and this
        /// object share them afterwards.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            //Unloading (replace this HmiProject with the new one)
            if (source is KP_Application)
            {
                KP_Application sourceObj = source as KP_Application;
                Actions = sourceObj.Actions;
                AlarmBits = sourceObj.AlarmBits;
                AlarmHistoryZone = sourceObj.AlarmHistoryZone;
                AlarmZone = sourceObj.AlarmZone;
                // Assigning BitmapVersion and LabelVersion has no effect, because both values are
                // computed.
                BitmapVersion = sourceObj.BitmapVersion;
                DateFormat = sourceObj.DateFormat;
                LabelVersion = sourceObj.LabelVersion;
                Language = sourceObj.Language;
                MonitoringZone = sourceObj.MonitoringZone;
                Pages = sourceObj.Pages;
                Position = sourceObj.Position;
                ScreenDefinitionFile = sourceObj.ScreenDefinitionFile;
                UserLabelsDefinitionFile = sourceObj.UserLabelsDefinitionFile;
                UserFontsDefinitionFile = sourceObj.UserFontsDefinitionFile;
                TimeFormat = sourceObj.TimeFormat;
                Version = sourceObj.Version;
                Password = sourceObj.Password;
                IsSetupAppProtected = sourceObj.IsSetupAppProtected;
                F1Key = sourceObj.F1Key;
                F2Key = sourceObj.F2Key;
                // This goes through the notifying setters, so a change raises PropertyChanged.
                HomePageIndex = sourceObj.HomePageIndex;
                MultilingualSupport = sourceObj.MultilingualSupport;
            }
        }

        /// <summary>
        /// Resets all positions of this object
        /// </summary>
        public override void ResetPositionWithoutEvent()
        {
            // There is no null check here, unlike the dirty helpers, so Actions, AlarmBits and
            // Pages must not be null.
            foreach (KP_Action action in Actions)
            {
                action.ResetPositionWithoutEvent();
            }
            foreach (KP_Alarm alarm in AlarmBits)
            {
                alarm.ResetPositionWithoutEvent();
            }
            foreach (KP_Page page in Pages)
            {
                page.ResetPositionWithoutEvent();
            }
            base.ResetPositionWithoutEvent();
        }

        /// <summary>
        /// Prepare the export and get all sizes.
        /// </summary>
        public void PrepareExportAndGetSize(out uint applicationSize, out uint confSize, out uint memorySize)
        {
            // Sizes must be known before the caller picks the start addresses passed to
            // GetExportBuffer.
            KpApplicationSerializerHelper.PrepareExportAndGetSize(this, out applicationSize, out confSize, out memorySize);
        }

        /// <summary>
        /// Get the full export buffer
        /// </summary>
        /// <param name="applicationStartAddress">The application start address.</param>
        /// <param name="confStartAddress">The conf start address.</param>
        /// <param name="memoryStartAddress">The memory start address.</param>
        /// <param name="applicationData">The application data.</param>
        /// <param name="confData">The conf data.</param>
        /// <param name="memoryData">The memory data.</param>
        public bool GetExportBuffer(uint applicationStartAddress, uint confStartAddress, uint memoryStartAddress, 
                                    out byte[] applicationData, out byte[] confData, out byte[] memoryData)
        {
            // The start addresses are where each buffer will sit in device memory, and the
            // pointers written into the buffers are based on them.
            return KpApplicationSerializerHelper.GetExportBuffer(this, applicationStartAddress, confStartAddress, memoryStartAddress,
                out applicationData, out confData, out memoryData);
        }


        /// <summary>
        /// Load data from a buffer
        /// </summary>
        /// <param name="functionalLevel">Functional Level of the product</param>
        /// <param name="applicationBuffer">The application buffer.</param>
        /// <param name="applicationStartAddress">The application start address (where the buffer is supposed to be imported).</param>
        /// <param name="confBuffer">The conf buffer.</param>
        /// <param name="confStartAddress">The configuration start address (where the buffer is supposed to be imported).</param>
        /// <param name="memoryBuffer">The memory buffer.</param>
        /// <param name="memoryStartAddress">The memory start address (where the buffer is supposed to be imported).</param>
        public void LoadFromBuffer(JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel.ManagementLevel functionalLevel, byte[] applicationBuffer, uint applicationStartAddress, 
                                   byte[] confBuffer, uint confStartAddress, byte[] memoryBuffer, uint memoryStartAddress)
        {
            // Each start address must match the one used at export, because the stored pointers
            // are absolute.
            KpApplicationSerializerHelper.Import(this, functionalLevel, applicationStartAddress, applicationBuffer, confStartAddress, confBuffer, memoryStartAddress, memoryBuffer);
        }
    }
}
