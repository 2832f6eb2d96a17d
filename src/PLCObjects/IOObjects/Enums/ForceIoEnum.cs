/*
 * ForceToZero is 0, so default(ForceIoEnum) is ForceToZero, not NotForced.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    public enum ForceIoEnum
    {
        ForceToZero = 0,
        ForceToOne,
        NotForced
    }
}
