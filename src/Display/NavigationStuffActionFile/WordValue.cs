/*
 * Holds an integer value whose Type is DWORD_FIXED_VALUE. The serializer copies Value straight
 * into its structure, it displays as the number, and temporary variable ids do not apply to it.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class WordValue : KP_DataObject
    {
        public int Value { get; set; }

        public override DataObjectType Type
        {
            get {
                return DataObjectType.DWORD_FIXED_VALUE;
            }
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            // Nothing to do.
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
