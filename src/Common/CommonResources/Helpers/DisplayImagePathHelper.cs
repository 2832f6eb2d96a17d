namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers
{
    /// <summary>
    /// Builds the relative paths of the display images, such as
    /// "Images/Display/48x48/AlarmPage.png". Only the text is built; whether the file exists is
    /// up to the caller.
    /// </summary>
    public static class DisplayImagePathHelper
    {
        /// <summary>
        /// Folder holding the display images, relative to the application.
        /// </summary>
        public const string DisplayImagesFolder = "Images/Display";

        /// <summary>
        /// Extension of the display image files.
        /// </summary>
        public const string ImageExtension = ".png";

        /// <summary>
        /// Display images; the member name is the file name without extension.
        /// </summary>
        public enum EDisplayImage
        {
            AlarmPage,
            BarGraph,
            DisplayMenu,
            DisplayMonitor,
            LampBinary,
            VUMeter
        }

        /// <summary>
        /// Sizes in which the display images exist; each size has its own folder.
        /// </summary>
        public enum EImageSize
        {
            Size48x48
        }

        /// <summary>
        /// Returns the relative path of an image in a size, for example
        /// PathFrom(EDisplayImage.BarGraph, EImageSize.Size48x48) gives
        /// "Images/Display/48x48/BarGraph.png".
        /// </summary>
        public static string PathFrom(EDisplayImage image, EImageSize size)
        {
            return DisplayImagesFolder + "/" + size.ToString().Substring("Size".Length) + "/" + image + ImageExtension;
        }
    }
}
