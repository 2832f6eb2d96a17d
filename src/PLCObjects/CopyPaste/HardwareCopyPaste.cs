/*
 * Wraps one hardware object (analog I/O, Ethernet entity, high speed counter or pulse train
 * output) together with a Reference string for copy and paste. The base overrides dirty tracking
 * so deep and local checks only look at this object's own flags, never at the wrapped object.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.CopyPaste
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

    public abstract class HardwareCopyPaste : BaseEntity
    {
        public string Reference { get; set; }

        /// <summary>
        /// Deep cleaning collapses to this object's own flag, because the wrapped payload is not
        /// walked.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        /// <summary>
        /// Edits made inside the wrapped hardware object are not reported here; only this object's
        /// own Dirty flag counts.
        /// </summary>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Only Reference is copied, and the wrapped payload property is left as it was. A source
        /// that is not a HardwareCopyPaste is ignored without any error.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            var src = source as HardwareCopyPaste;
            if (src != null)
            {
                Reference = src.Reference;
            }
        }
    }
    public class AnalogIoCopyPaste : HardwareCopyPaste
    {
        public AnalogIO AnalogIo { get; set; }
    }

    public class EthernetCopyPaste : HardwareCopyPaste
    {
        public EthernetEntity EthernetEntity { get; set; }
    }

    public class HighSpeedCounterCopyPaste : HardwareCopyPaste
    {
        public HighSpeedCounter HighSpeedCounter { get; set; }
    }

    public class PulseTrainOutputCopyPaste : HardwareCopyPaste
    {
        public IOObjects.PulseTrainOutput PulseTrainOutput { get; set; }
    }
}
