namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// Class which encapsulates Preset, TimeBase and SignalFrequency property
    /// </summary>
    public class PlsPwmCommonObject
    {
        // PropertyName Which are defined in this File
        /// <summary>
        /// The Preset Property Name
        /// </summary>
        public const string PresetPropertyName = "Preset";

        /// <summary>
        /// The TimeBase Property Name
        /// </summary>
        public const string TimeBasePropertyName = "TimeBase";

        /// <summary>
        /// SignalFrequency Property Name
        /// </summary>
        public const string SignalFrequencyPropertyName = "SignalFrequency";
    }

    /// <summary>
    /// Class which encapsulates properties for Pls object
    /// </summary>
    public class PlsObject : PlsPwmCommonObject
    {
        /// <summary>
        /// use double word Property Name
        /// </summary>
        public const string UseDoubleWordPropertyName = "UseDoubleWord";
    }
}
