using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers
{
    /// <summary>
    /// Gives the display text of enum members from <see cref="LocalizationResources"/>.
    /// </summary>
    public static class EnumLocalizationHelper
    {
        /// <summary>
        /// Separator between the enum type name and the member name in a resource key.
        /// </summary>
        public const string KeySeparator = "_";

        /// <summary>
        /// Builds the resource key of an enum member: the enum type name, an underscore, then the
        /// member name, for example "Parity_ParityEven".
        /// </summary>
        public static string GetResourceKey(Type enumType, string memberName)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            return enumType.Name + KeySeparator + memberName;
        }

        /// <summary>
        /// Returns the localized text of an enum member, looked up under
        /// "{EnumTypeName}_{Member}". When there is no such string the member name is returned;
        /// a value that is not a single named member (for example a combination of flags) is
        /// returned as <see cref="Enum.ToString()"/>. Null gives an empty string.
        /// </summary>
        public static string GetEnumMemberLocalization(Enum value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            Type enumType = value.GetType();
            string memberName = Enum.GetName(enumType, value);
            if (memberName == null)
            {
                return value.ToString();
            }

            string localized = LocalizationResources.ResourceManager.GetString(GetResourceKey(enumType, memberName), LocalizationResources.Culture);
            return string.IsNullOrEmpty(localized) ? memberName : localized;
        }

        /// <summary>
        /// Returns the localized text of a catalogue enum value, looked up by its name. When there
        /// is no such string the name itself is returned. A null value or a value without name
        /// gives an empty string.
        /// </summary>
        public static string GetDynamiqueEnumMemberLocalization(DynamiqueEnumType value)
        {
            if (value == null || string.IsNullOrEmpty(value.Name))
            {
                return string.Empty;
            }

            string localized = LocalizationResources.ResourceManager.GetString(value.Name, LocalizationResources.Culture);
            return string.IsNullOrEmpty(localized) ? value.Name : localized;
        }
    }
}
