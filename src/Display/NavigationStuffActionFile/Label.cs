/*
 * Names a label as a display data object. Its Type is always LABEL and it displays as its Name,
 * which is null when built with the parameterless constructor.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class Label : KP_DataObject
    {
        public string Name { get; set; }

        public Label()
        {
        }

        public Label(string name)
        {
            Name = name;
        }

        public override DataObjectType Type
        {
            get {
                return DataObjectType.LABEL;
            }
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            // Nothing to do.
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
