namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// BitAddress sits beside the fixed Reverse and Direct choices, and all values follow
    /// declaration order from 0.
    /// </summary>
    public enum PidActionTypeEnum
    {
        Reverse,
        Direct,
        BitAddress
    }

    /// <summary>
    /// Implicit values from 0; the word address option is last, so new fixed speeds placed before
    /// it would renumber it.
    /// </summary>
    public enum PidCorrectorDynamicEnum
    {
        CorrectorDynamicFast,
        CorrectorDynamicMedium,
        CorrectorDynamicSlow,
        CorrectorDynamicWordAddress
    }

    /// <summary>
    /// Pid is 0 and therefore the default corrector type.
    /// </summary>
    public enum PidCorrectorTypeEnum
    {
        Pid,
        Pi
    }

    /// <summary>
    /// enumeration for Auto Mode and Manual mode parameters to the PID instance
    /// </summary>
    public enum PidGenericTypeEnum
    {
        /// <summary>
        /// BitAddress is last, so adding a fixed option before it would change its value.
        /// </summary>
        Allow,
        Inhibit,
        BitAddress
    }

    /// <summary>
    /// enumeration for type PID instance
    /// </summary>
    public enum PidTypeEnum
    {
        /// <summary>
        /// NotConfigured is 0, so an unset PID instance reads as not configured.
        /// </summary>
        NotConfigured,
        Pid,
        AtPid,
        At,
        WordAddress,
    }
}
