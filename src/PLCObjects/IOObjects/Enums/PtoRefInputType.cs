/*
 * Two reference-input contact types, each tagged with a StringEnumValue string that differs from
 * its member name.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum PtoRefInputType
    {
        [StringEnumValue("PtoRefInputNormallyOpen")]
        NormallyOpened = 0,
        [StringEnumValue("PtoRefInputNormallyClosed")]
        NormallyClosed = 1
    }
}
