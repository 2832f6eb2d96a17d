/*
 * A fixed boolean data object that always reports BIT_FIXED_VALUE as its type and prints as "0" or
 * "1". Create gives the serializers a blank instance to fill.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class BitValue : KP_DataObject
    {
        public BitValue()
        {
        }

        public BitValue(bool value)
        {
            Value = value;
        }

        #region Properties
        public bool Value { get; set; }
        public override DataObjectType Type
        {
            get { return DataObjectType.BIT_FIXED_VALUE; }
        }
        #endregion Properties

        #region methods
        internal KP_Base Create()
        {
            return new BitValue();
        }

        /// <summary>
        /// A constant bit refers to no temporary variable, so there is nothing to renumber.
        /// </summary>
        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
        }

        public override string ToString()
        {
            // false prints as "0" and true as "1", the same encoding as the byte the bit
            // serializer writes.
            return Value == false ? "0" : "1";
        }
        #endregion methods
    }
}
