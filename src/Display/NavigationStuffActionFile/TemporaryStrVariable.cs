/*
 * Display object for a named temporary string variable. Its Index is assigned from a shared
 * name-to-id map, so equal names get equal ids.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class TemporaryStrVariable : KP_DataObject
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public override DataObjectType Type
        {
            get { return DataObjectType.TEMPORARY_STR_VARIABLE; }
        }

        /// <summary>
        /// Ids follow first appearance: with an empty map, "A" gets 0, "B" gets 1, and "A" again
        /// reuses 0. New ids equal the map's count, and a null Name throws ArgumentNullException
        /// from the map.
        /// </summary>
        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            if (tempVarIds.ContainsKey(this.Name))
            {
                this.Index = tempVarIds[this.Name];
            }
            else
            {
                this.Index = tempVarIds.Count;
                tempVarIds.Add(this.Name, this.Index);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", Name, Index);
        }
    }
}
