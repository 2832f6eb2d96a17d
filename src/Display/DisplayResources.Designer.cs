// Typed accessor of DisplayResources.resx: one property per string of the resx file.
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// Strongly typed access to the messages of the display application export.
    /// </summary>
    public class DisplayResources
    {
        /// <summary>
        /// Name under which the compiled DisplayResources.resx is embedded in the assembly.
        /// </summary>
        public const string BaseName = "JaldeMex.Automation.SoMachineBasic.Entities.Display.DisplayResources";

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DisplayResources()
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
                    resourceMan = new ResourceManager(BaseName, typeof(DisplayResources).Assembly);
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
        /// Looks up a localized string similar to The display application is too large to be exported..
        /// </summary>
        public static string FileTooLong
        {
            get
            {
                return ResourceManager.GetString("FileTooLong", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to {0} exceeds the maximum value {1}..
        /// </summary>
        public static string Overflow
        {
            get
            {
                return ResourceManager.GetString("Overflow", resourceCulture);
            }
        }
    }
}
