/*
 * Turns one discrete input into display strings for a report table row: boolean flags become "X"
 * or an empty string, enum settings become their localized names, and numbers use the invariant
 * culture.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    using System.Globalization;

    using Common.CommonResources.Helpers;

    using PLCObjects.IOObjects;
    using PLCObjects.IOObjects.Enums;

    public class ReportDigitalInputData : TableListData
    {
        public string IsUsed { get; private set; }
        public string Address { get; private set; }
        public string Filtering { get; private set; }
        public string Latched { get; private set; }
        public string RunStop { get; private set; }
        public string Deactivation { get; private set; }
        public string Priority{ get; private set; }
        public string SubroutineNumber { get; private set; }

        public ReportDigitalInputData(DiscretInput input)
        {
            IsUsed = input.Used ? "X" : string.Empty;
            Address = input.Address;
            Filtering = EnumLocalizationHelper.GetEnumMemberLocalization(input.Filtering);
            RunStop = input.RunStop ? "X" : string.Empty;
            Latched = input.Latched ? "X" : string.Empty;
            Deactivation = EnumLocalizationHelper.GetEnumMemberLocalization(input.Deactivation);
            // The priority is shown only when a deactivation trigger is configured; with
            // TriggerEventTypeEnum.NotUsed the cell is left blank even though the input still
            // holds a priority value.
            Priority = input.Deactivation == TriggerEventTypeEnum.NotUsed ? string.Empty : input.Priority.ToString(CultureInfo.InvariantCulture);
            SubroutineNumber = input.SubroutineNumber;
        }
    }
}
