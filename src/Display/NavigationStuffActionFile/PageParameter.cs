/*
 * Refers to a page parameter by index. Its Type is PAGE_PARAMETER, the serializer keeps the index
 * within 0 to 255, and it displays as the index number.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class PageParameter : KP_DataObject
    {
        public int Index { get; set; }

        public override DataObjectType Type
        {
            get {
                return DataObjectType.PAGE_PARAMETER;
            }
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            // Nothing to do.
        }

        public override string ToString()
        {
            return Index.ToString();
        }
    }
}
