/*
 * Turns an enum value into report text: it looks up the localized resource for the value's
 * StringEnum key, falls back to the key itself when no resource is found, and falls back to the
 * member's name when there is no key.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public static class EnumExtension
    {
        public static string SearchInResources(this Enum enumValue)
        {
            var resourceKey = StringEnum.GetStringValue(enumValue);
            if (String.IsNullOrEmpty(resourceKey))
            {
                return Enum.GetName(enumValue.GetType(), enumValue);
            }
            var result = LocalizationResources.ResourceManager.GetString(resourceKey);
            return String.IsNullOrEmpty(result) ? resourceKey : result;
        }
    }
}
