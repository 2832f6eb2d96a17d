namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// The functional level of a project: each level adds features to the one before it.
    /// </summary>
    public enum ManagementLevel
    {
        ML3 = 3,
        ML4,
        ML5,
        ML6,
        ML7
    }

    /// <summary>
    /// Which functional level brings which feature.
    /// </summary>
    public static class Supports
    {
        public static bool SupportsDisplayStep1(ManagementLevel level)
        {
            return level >= ManagementLevel.ML3;
        }

        public static bool SupportsDisplayStep3(ManagementLevel level)
        {
            return level >= ManagementLevel.ML7;
        }

        public static bool SupportsWriteVarSingle(ManagementLevel level)
        {
            return level >= ManagementLevel.ML4;
        }

        public static bool SupportsPtoMultiAllocation(ManagementLevel level)
        {
            return level >= ManagementLevel.ML5;
        }

        public static bool SupportsUdfb32bits(ManagementLevel level)
        {
            return level >= ManagementLevel.ML6;
        }
    }
}
