using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces
{
    /// <summary>
    /// Languages in which user labels can be translated for the keypad display.
    /// </summary>
    /// <remarks>
    /// The string value of each member is its ISO 639-1 code, read with GetStringValue(); the
    /// label generator writes it as the 2-character language code of the UMS labels file. The
    /// member name is also used as the default display name of the language, and the declaration
    /// order is the order in which the languages are listed.
    /// </remarks>
    public enum UserLabelLanguageCode
    {
        [StringEnumValue("en")]
        English,

        [StringEnumValue("fr")]
        French,

        [StringEnumValue("de")]
        German,

        [StringEnumValue("es")]
        Spanish,

        [StringEnumValue("it")]
        Italian,

        [StringEnumValue("zh")]
        Chinese
    }
}
