/*
 * Two sets of string constants for PTO function blocks. ParameterNames gives short keys such as
 * "Vel" and "Pos", and PropertyNames gives longer ones such as "Velocity". Some members have the
 * same C# name in both classes but a different string, so swapping one class for the other changes
 * the text. Because these are const, their strings are copied into each assembly that uses them at
 * compile time, so a change needs those assemblies rebuilt.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Constants
{
    public static class ParameterNames
    {
        public const string Axis = "Axis";
        public const string Mode = "Mode";
        /// <summary>
        /// Same C# name as PropertyNames.Velocity but a different string; Acceleration and
        /// Deceleration differ from their PropertyNames counterparts in the same way, as "Acc" and
        /// "Dec".
        /// </summary>
        public const string Velocity = "Vel";
        public const string Acceleration = "Acc";
        public const string Deceleration = "Dec";
        public const string JerkRatio = "JerkRatio";
        public const string Direction = "Direction";
        public const string BufferMode = "BufferMode";
        public const string Position = "Pos";
        public const string HighVelocity = "HighVel";
        public const string LowVelocity = "LowVel";
        public const string ErrorId = "ErrorId";
        public const string FirstPosition = "FirstPos";
        public const string LastPosition = "LastPos";
        public const string RecordedPosition = "RecordedPos";
        public const string ParameterNumber = "ParNumber";
        /// <summary>
        /// ParameterValue yields the same "Value" string as PropertyNames.Value.
        /// </summary>
        public const string ParameterValue = "Value";
        public const string Offset = "Offset";
        public const string Distance = "Distance";
        public const string AxisState = "AxisState";
        public const string StartStep = "StartStep";
        public const string EndStep = "EndStep";
        public const string Table = "Table";
        /// <summary>
        /// The date and time names from here to Seconds have no PropertyNames counterpart.
        /// </summary>
        public const string Day = "Day";
        public const string Month = "Month";
        public const string Year = "Year";
        public const string Hours = "Hours";
        public const string Minutes = "Minutes";
        public const string Seconds = "Seconds";
    }

    public static class PropertyNames
    {
        public const string Axis = "Axis";
        public const string Velocity = "Velocity";
        public const string Acceleration = "Acceleration";
        public const string Deceleration = "Deceleration";
        public const string JerkRatio = "JerkRatio";
        public const string Direction = "Direction";
        public const string BufferMode = "BufferMode";
        public const string Distance = "Distance";
        public const string ErrorId = "ErrorId";
        public const string FirstPosition = "FirstPosition";
        public const string LastPosition = "LastPosition";
        public const string ParameterNumber = "ParameterNumber";
        public const string Value = "Value";
        public const string Offset = "Offset";
        public const string AxisState = "AxisState";
    }
}
