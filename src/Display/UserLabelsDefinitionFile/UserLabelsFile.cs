using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator;
using JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Labels;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabelsDefinitionFile
{
    /// <summary>
    /// File which contains user labels of the project to export with the application into the terminal. 
    /// </summary>
    public class UserLabelsFile : UmasFileBase<UmasUserLabelsFileStruct>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserLabelsFile"/> class.
        /// </summary>
        public UserLabelsFile()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserLabelsFile"/> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public UserLabelsFile(byte[] buffer)
            : base(buffer)
        {
        }
        #endregion

        #region IUmasFile members

        /// <summary>
        /// Exports this instance.
        /// </summary>
        /// <returns>The generated ums buffer</returns>
        public override byte[] Export()
        {
            // no user labels => empty file
            if (!Convert.ToBoolean(SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration.MultilingualSupport))
                return new byte[0];

            // no activated language => empty file
            if (!SoMachineBasicContext.Instance.CurrentProject.DisplayUserLabelsConfiguration.ActivatedLanguages.Any())
                return new byte[0];

            // The generator is built fresh for each export and fed the current project's label
            // configuration and label version.
            var umsLabelsFileGenerator = KeypadUmsFileManager.Instance.CreateLabelsUmsFileGenerator();
            umsLabelsFileGenerator.Initialize(SoMachineBasicContext.Instance.CurrentProject.DisplayUserLabelsConfiguration, SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration.LabelVersion, false);

            // A failed generation yields an empty buffer rather than an exception, the same as
            // when labels are disabled.
            IUmsFileGenerationResult umsFileGenerationResult = umsLabelsFileGenerator.Generate(true);
            if (!umsFileGenerationResult.IsSucceeded)
                return new byte[0];

            // On success the returned bytes are exactly what the generator produced.
            return umsFileGenerationResult.GetUmsData();
        }

        /// <summary>
        /// Reads from XML representation.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// Writes to XML representation.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void WriteXml(XmlWriter writer)
        {
        }
        #endregion

        #region IUmasFile methods

        /// <summary>
        /// Loads the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="position">The position.</param>
        protected internal override void load(byte[] data, int position = 0)
        {
            // The initial instance is replaced by the deserialized struct on the next line.
            var fileStruct = new UmasUserLabelsFileStruct();
            fileStruct = serializer.RawDeserialize(data);

            // The size is computed but its result is not kept.
            Marshal.SizeOf(fileStruct);
        }

        /// <summary>
        /// Adds to the export buffer.
        /// </summary>
        public override void addToExportBuffer()
        {
            // Adds nothing beyond the base behaviour.
            base.addToExportBuffer();
        }
        #endregion
    }
}
