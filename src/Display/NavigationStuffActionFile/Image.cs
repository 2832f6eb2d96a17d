/*
 * Display object naming an image. ToString returns the Name, and KP_ImageSerializer stores that
 * name in a fixed 12-byte field.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class Image : KP_DataObject
    {
        public string Name { get; set; }

        public override DataObjectType Type
        {
            get { return DataObjectType.IMAGE; }
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
        }

        /// <summary>
        /// Returns null when Name is unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
