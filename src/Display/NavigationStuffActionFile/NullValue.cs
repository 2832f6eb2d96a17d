/*
 * A data object with no value: it reports the NOT_DEFINED type, prints as an empty string, and
 * leaves the temporary-variable id dictionary untouched.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class NullValue: KP_DataObject
    {
        public override DataObjectType Type
        {
            get { return DataObjectType.NOT_DEFINED; }
        }

        /// <summary>
        /// Returns a new instance on every call, unrelated to this one.
        /// </summary>
        internal KP_Base Create()
        {
            return new NullValue();
        }

        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
        }

        public override string ToString()
        {
            return String.Empty;
        }
    }
}
