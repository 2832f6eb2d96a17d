/*
 * Digital input filter codes: NoFilter is 0 and the timed filters run from 3 to 8, so 1 and 2 have
 * no member.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// enumeration for Digital filterings
    /// </summary>
    public enum DIFilterings
    {
        DIFilteringsNoFilter = 0,
        DIFilterings300us = 3,
        DIFilterings500us = 4,
        DIFilterings1ms = 5,
        DIFilterings2ms = 6,
        DIFilterings4ms = 7,
        DIFilterings12ms = 8
    }
}
