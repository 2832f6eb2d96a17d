using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator;
using JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Fonts;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.FontsDefinitionFile
{
    using System;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// KeypadUmsGenerator entity wrapper for UMAS User Fonts definition file
    ///     This file contains User-defined character set.
    ///     Download/Upload service: TFTP
    ///     Subscription service: Read Idendification(Ext), Read MIB(File Type)
    /// </summary>    
    [Serializable()]
    public class UserFontsFile : UmasFileBase<UmasUserFontsFileStruct>
    {
        /// <summary>Constructor for Serialization</summary>
        public UserFontsFile()
        { }

        /// <summary>Constructor (from buffer)</summary>
        /// <param name="buffer">byte array containing umas file data (in network order)</param>
        public UserFontsFile(byte[] buffer) : base(buffer) { }

        #region Private Methods

        /// <summary>
        /// Extracts the required characters out of the application.
        /// </summary>
        /// <param name="kpApplication">The application, never null</param>
        /// <param name="userLabelsConf">The Display User Labels Configuration.</param>
        /// <returns>Characters, never null</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when application is null</exception>
        private static char[] ExtractCharactersFromApplication(KP_Application kpApplication, DisplayUserLabelsConfiguration userLabelsConf)
        {
            if (kpApplication == null)
            {
                throw new ArgumentNullException("kpApplication");
            }

            bool isMultilingualSupportEnabled = Convert.ToBoolean(kpApplication.MultilingualSupport);

            List<char> characters = new List<char>();

            foreach (KP_Alarm item in kpApplication.AlarmBits)
            {
                KP_DataObject dataObject = item.Message as KP_DataObject;

                characters.AddRange(ExtractCharactersFromDataObject(dataObject, isMultilingualSupportEnabled, userLabelsConf));
                // Duplicates are removed after each object to keep the list small. The final list
                // can still contain duplicates, because help text is added without this step.
                characters = characters.Distinct().ToList(); // optimization
            }

            // Pages whose names start with "D#" are skipped, except "D#AlmV", which is added back.
            // If a page name were null, StartsWith would throw.
            IEnumerable<KP_Page> pagesToScan = kpApplication.Pages.Where(item => !item.Name.StartsWith("D#"));
            pagesToScan = pagesToScan.Concat(kpApplication.Pages.Where(item => item.Name.Equals("D#AlmV")));

            foreach (KP_Page item in pagesToScan)
            {
                foreach (KP_Zone zone in item.Zones)
                {
                    foreach (KP_Object obj in zone.Objects)
                    {
                        foreach (KP_Attribute attribute in obj.Attributes)
                        {
                            KP_DataObject dataObject = attribute.DataObject as KP_DataObject;

                            characters.AddRange(ExtractCharactersFromDataObject(dataObject, isMultilingualSupportEnabled, userLabelsConf));
                            characters = characters.Distinct().ToList(); // optimization
                        }
                    }
                }

                // Help text is always scanned, whatever the multilingual setting. A page may have
                // none.
                characters.AddRange((item.HelpText ?? string.Empty).AsEnumerable());
            }

            // Sorting puts the characters in ascending UTF-16 code order before they go to the
            // generator.
            characters.Sort();

            return characters.ToArray();
        }

        /// <summary>
        /// Extracts the required characters out of a <c>KP_DataObject</c>.
        /// </summary>
        /// <param name="kpDataObject">The dataObject</param>
        /// <param name="isMultilingualSupportEnabled">Is multilinguial support enable ?</param>
        /// <param name="userLabelsConf">The Display User Labels Configuration.</param>
        /// <returns>Characters, never null.</returns>
        private static char[] ExtractCharactersFromDataObject(KP_DataObject kpDataObject, bool isMultilingualSupportEnabled, DisplayUserLabelsConfiguration userLabelsConf)
        {
            List<char> characters = new List<char>();

            // Allocated objects are placeholders and contribute no characters, nor does a missing
            // object, such as an alarm without a message.
            if (kpDataObject == null || kpDataObject is AllocatedDataObject)
            {
                return characters.ToArray();
            }

            if (kpDataObject.Type == Entities.Display.NavigationStuffActionFile.Enum.DataObjectType.TEXT || kpDataObject.Type == NavigationStuffActionFile.Enum.DataObjectType.TEXT_UNICODE)
            {
                // Plain text is scanned only in single-language mode, and labels only in
                // multilingual mode. So in each mode only the characters that will actually be
                // displayed are collected.
                if (!isMultilingualSupportEnabled)
                {
                    characters.AddRange(((Text)kpDataObject).TextValue);
                }
            }
            else if (kpDataObject.Type == NavigationStuffActionFile.Enum.DataObjectType.LABEL)
            {
                if (isMultilingualSupportEnabled)
                {
                    characters.AddRange(ExtractCharactersFromLabel((Label)kpDataObject, userLabelsConf));
                }
            }

            return characters.ToArray();
        }

        /// <summary>
        /// Extracts the required characters out of a <c>KP_DataObject</c>.
        /// </summary>
        /// <param name="label">The label</param>
        /// <param name="userLabelsConf">The Display User Labels Configuration.</param>
        /// <returns>Characters, never null</returns>
        private static char[] ExtractCharactersFromLabel(Label label, DisplayUserLabelsConfiguration userLabelsConf)
        {
            List<char> characters = new List<char>();

            // Removes every "C#" occurrence, not only a prefix, to form the mnemonic.
            // SingleOrDefault throws if two translations share the mnemonic.
            string mnemonicValue = label.Name.Replace(@"C#", string.Empty);

            UserLabelTranslation translation = userLabelsConf.Translations.SingleOrDefault(item => item.Mnemonic.Value == mnemonicValue);

            if (translation == null) // may not exist, safety check
            {
                return characters.ToArray();
            }

            foreach (IUserLabelLanguage item in userLabelsConf.ActivatedLanguages)
            {
                // Characters from every activated language are collected, because the device may
                // switch language at runtime.
                characters.AddRange(translation.TranslationValues[item.Code]);
            }

            return characters.ToArray();
        }

        #endregion

        public override byte[] Export()
        {
            // An empty array means that no font file is produced. This happens when there is no
            // display configuration, when no characters are needed, or when generation fails.
            KP_Application kpApplication = SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration;

            if (kpApplication == null)
            {
                return new byte[0];
            }

            IUmsFontsFileGenerator umsFontsFileGenerator = KeypadUmsFileManager.Instance.CreateFontsUmsFileGenerator();

            char[] requiredCharacters = ExtractCharactersFromApplication(kpApplication, SoMachineBasicContext.Instance.CurrentProject.DisplayUserLabelsConfiguration);

            if (!requiredCharacters.Any())
            {
                return new byte[0];
            }

            umsFontsFileGenerator.Initialize(requiredCharacters, SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration.LabelVersion, false);

            IUmsFileGenerationResult result = ((JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.IUmsFileGenerator)umsFontsFileGenerator).Generate(true);

            if (!result.IsSucceeded)
            {
                return new byte[0];
            }

            return result.GetUmsData();
        }
        public override void ReadXml(XmlReader reader)
        {
        }

        public override void WriteXml(XmlWriter writer)
        {
        }

        protected internal override void load(byte[] data, int position = 0)
        {
            // Only the header is read, as for the labels file: setData is unsupported.
            serializer.RawDeserialize(data, position);
        }

        public override void addToExportBuffer()
        {
            base.addToExportBuffer();
        }

        /// <summary>
        /// Get network order export data
        /// </summary>
        /// <returns>network order export data</returns>
        protected internal override byte[] getExportData()
        {
            // The fonts file is generated by the generator in Export, not through the structure
            // buffer, so the per-structure hooks are unsupported.
            throw new NotSupportedException();
        }


        protected internal override void setData(UmasUserFontsFileStruct umasObject)
        {
            throw new NotSupportedException();
        }
    }
}
