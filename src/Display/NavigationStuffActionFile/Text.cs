/*
 * Holds a text value whose encoding type follows its content: null, or text passing
 * IsAsciiOrExtended, is TEXT, and anything else is TEXT_UNICODE. That type decides how
 * KP_TextSerializer encodes the value. ToString returns TextValue, so it can be null.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class Text : KP_DataObject
    {
        public string TextValue { get; set; }

        public Text()
        {
        }

        public Text(string value)
        {
            TextValue = value;
        }

        public override DataObjectType Type
        {
            get {
                if(TextValue == null) return DataObjectType.TEXT;
                return TextValue.IsAsciiOrExtended() ? DataObjectType.TEXT : DataObjectType.TEXT_UNICODE;
            }
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
            // Nothing to do.
        }


        public override string ToString()
        {
            return TextValue;
        }
    }
}
