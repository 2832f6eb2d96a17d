/*
 * Holds the PLC entity of a hardware configuration and passes undo/redo bookkeeping down to it.
 * Dirty checks report this object's own flag or the PLC's, cleaning clears both, and loading
 * copies a source configuration's PLC into the existing one.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public class HardwareConfiguration : BaseEntity
    {
        private PlcEntity _plc;

        public PlcEntity Plc
        {
            get
            {
                return _plc;
            }

            // Assigning replaces the PLC without raising a property change notification.
            set
            {
                _plc = value;
            }
        }

        public HardwareConfiguration()
        {
            _plc = new PlcEntity();
        }

        #region IUndoRedo

        public override bool IsDeepDirty()
        {
            return Dirty || _plc.IsDeepDirty();
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _plc.IsLocalDeepDirty();
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            Plc.SetLocalDeepClean();
        }


        /// <summary>
        /// Loads into the current PLC object instead of replacing it, so references to Plc held
        /// elsewhere stay valid; a source of any other type is ignored.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            var tmp = source as HardwareConfiguration;
            if (tmp != null)
                _plc.Load(tmp.Plc);
        }

        public override void SetDeepClean()
        {
            SetClean();
            Plc.SetDeepClean();
        }
        #endregion
    }
}
