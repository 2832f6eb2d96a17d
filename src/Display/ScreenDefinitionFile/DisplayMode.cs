using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// This class is represent the display mode of a screen
    /// </summary>
    public class DisplayMode : StructureUInt16<UmasDisplayModeStruct>
    {
        #region public properties
        /// <summary>
        /// Get or set the display mode
        /// </summary>
        /// <returns>A DisplayModeType</returns>
        [XmlAttribute]
        public DisplayModeType Mode { get; set; }
        /// <summary>
        /// Get or set the horizontal offset in pixel of the display mode
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int HorizontalOffset { get; set; }
        /// <summary>
        /// Get or set the vertical offset in pixels of the display mode
        /// </summary>
        /// <returns>an integer</returns>
        [XmlAttribute]
        public int VerticalOffset { get; set; }
        /// <summary>
        /// Get or set the selected mode
        /// </summary>
        /// <returns>a SelectedModeType</returns>
        [XmlAttribute]
        public SelectedModeType SelectedMode { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize a new instance of DisplayMode
        /// </summary>
        public DisplayMode()
        {
        }
        /// <summary>
        /// Initialize a new instance of DisplayMode
        /// </summary>
        /// <param name="data">the raw data</param>
        /// <param name="position">the position in the raw data of DisplayMode</param>
        public DisplayMode(byte[] data, int position)
            : base(data, position)
        {
        }
        #endregion

        #region internal
        /// <summary>
        /// The struct is deserialized at position and then handed to setData.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected internal override void load(byte[] data, int position = 0)
        {
            setData(serializer.RawDeserialize(data, position));
        }

        /// <summary>
        /// All fields are single bytes, so they are copied without a byte-order swap.
        /// </summary>
        protected internal override void setData(UmasDisplayModeStruct umasObject)
        {
            Mode = (DisplayModeType)umasObject.displayMode;
            HorizontalOffset = umasObject.horizontalOffset;
            VerticalOffset = umasObject.verticalOffset;
            SelectedMode = (SelectedModeType)umasObject.selectedMode;
        }

        /// <summary>
        /// Mode and SelectedMode are cast to a byte without a range check. The offsets throw if
        /// they are above 255.
        /// </summary>
        protected internal override byte[] getExportData()
        {
            var displayModeStruct = new UmasDisplayModeStruct();
            displayModeStruct.displayMode = (byte)Mode;
            if (byte.MaxValue < HorizontalOffset)
            {
                throw getOverflowException("HorizontalOffset", byte.MaxValue);
            }
            displayModeStruct.horizontalOffset = (byte)HorizontalOffset;
            if (byte.MaxValue < VerticalOffset)
            {
                throw getOverflowException("VerticalOffset", byte.MaxValue);
            }
            displayModeStruct.verticalOffset = (byte)VerticalOffset;
            displayModeStruct.selectedMode = (byte)SelectedMode;
            return serializer.RawSerialize(displayModeStruct);
        }
        #endregion
    }
}
