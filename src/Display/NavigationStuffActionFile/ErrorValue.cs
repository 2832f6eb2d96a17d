/*
 * An error data object of type ERROR_VALUE that carries message text along with keys and a
 * required flag. ToString turns a null Value into an empty string.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class ErrorValue : KP_DataObject
    {
        public override DataObjectType Type
        {
            get
            {
                return DataObjectType.ERROR_VALUE;
            }
        }

        public String Value { get; set; }
        public bool IsRequired { get; set; }
        public string ErrorKey { get; set; }
        public string ParameterKey { get; set; }
        public override string ToString()
        {
            // Both null and empty come out as String.Empty, so callers never get null back.
            if (!String.IsNullOrEmpty(Value))
            {
                return this.Value;
            }
            return String.Empty;
        }
    }
}
