/*
 * Refers to a temporary variable by name and index. The index comes from the dictionary passed to
 * UpdateTemporaryVariableId, so equal names get equal ids.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class TemporaryVariable : KP_DataObject
    {
        public int Index { get; set; }
        public string Name { get; set; }

        public override DataObjectType Type
        {
            get {
                return DataObjectType.TEMPORARY_VARIABLE;
            }
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            // A known name reuses its id, and a new name takes the dictionary's current count. Ids
            // are therefore handed out 0, 1, 2 in first-seen order: "a", "b", "a" get 0, 1, 0. A
            // null Name makes ContainsKey throw ArgumentNullException.
            if (tempVarIds.ContainsKey(this.Name))
            {
                this.Index = tempVarIds[this.Name];
            }
            else
            {
                Index = tempVarIds.Count;
                tempVarIds.Add(this.Name, this.Index);
            }
        }

        public override string ToString()
        {
            return string.Format(@"{0} {1}", Name, Index);
        }
    }
}
