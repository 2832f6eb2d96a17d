namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// IL/Ladder POU kinds; Unknown is 0 and default, and each other kind is explicitly numbered 1
    /// to 6.
    /// </summary>
    public enum IlLadderPouType
    {
        Unknown = 0,
        MastPou = 1,
        PeriodicPou = 2,
        EventPou = 3,
        FreePou = 4,
        UserFunctionPou = 5,
        UserFunctionBlockPou = 6
    }
}
