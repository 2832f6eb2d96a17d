/*
 * Link speed choices, three fixed rates then TransfertRateAuto, implicit values 0 to 3.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    public enum TransfertRates
    {
        TransfertRate10Mb,
        TransfertRate100Mb,
        TransfertRate1000Mb,
        TransfertRateAuto
    }
}
