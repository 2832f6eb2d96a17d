/*
 * Holds a raw configuration byte block. Length is the size the block claims, and Data supplies the
 * bytes, which the serializer copies only up to Length.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class AllocatedConf  : AllocatedBase
    {
        public AllocatedConf()
            : this(0)
        {
        }

        public AllocatedConf(uint length)
            : base(length)
        {
        }

        public byte[] Data { get; set; }
    }
}
