/*
 * Models a bar graph or VU meter as five data objects: title, value, unit, min and max. Each slot
 * is optional. Renumbering temporary variables and resetting positions are passed on to every slot
 * that is set, so a graph behaves like one data object that contains its parts.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class BarGraph_VuMeter : KP_DataObject
    {
        #region Properties

        public IDataObject Title { get; set; }
        public IDataObject Value { get; set; }
        public IDataObject Unit { get; set; }
        public IDataObject Min { get; set; }
        public IDataObject Max { get; set; }

        #endregion Properties

        /// <summary>
        /// This overrides the base virtual, so a call through a KP_DataObject
        /// reference also updates these children.
        /// </summary>
        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            if (Title != null)
                Title.UpdateTemporaryVariableId(tempVarIds);
            if (Value != null)
                Value.UpdateTemporaryVariableId(tempVarIds);
            if (Unit != null)
                Unit.UpdateTemporaryVariableId(tempVarIds);
            if (Min != null)
                Min.UpdateTemporaryVariableId(tempVarIds);
            if (Max != null)
                Max.UpdateTemporaryVariableId(tempVarIds);
        }

        /// <summary>
        /// Children are reset first and this object last, and null slots are skipped; the order
        /// matters only because every position must be cleared before the next export assigns new
        /// ones.
        /// </summary>
        public override void ResetPositionWithoutEvent()
        {
            if (Title != null)
                Title.ResetPositionWithoutEvent();
            if (Value != null)
                Value.ResetPositionWithoutEvent();
            if (Unit != null)
                Unit.ResetPositionWithoutEvent();
            if (Min != null)
                Min.ResetPositionWithoutEvent();
            if (Max != null)
                Max.ResetPositionWithoutEvent();
            base.ResetPositionWithoutEvent();
        }
    }
}
