using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior
{
    /// <summary>
    /// Extension to the plc behavior entity to convert the StringEndsWith to a char in order to be used in the runtime
    /// </summary>
    public static class Extension
    {
        /// <summary>
        /// Converts the StringEndsTryp to a char value
        /// </summary>
        /// <param name="c">StringEndsWith to convert</param>
        /// <param name="isConstant">Flag explainning of we are converting a constant or simple string</param>
        /// <returns>Value of the string end</returns>
        public static char ToChar(this StringEndChars c, bool isConstant = false)
        {
            // CR is the fallback for any value not listed below.
            int asciiValue = 13;
            switch (c)
            {
                case StringEndChars.CR:
                    asciiValue = 13;
                    break;
                case StringEndChars.LF:
                    asciiValue = 10;
                    break;
                case StringEndChars.NULL:
                    // means we are setting an import that should match the IEC format of importing a constant
                    asciiValue = isConstant ? 0 : 9; /*\t tab value*/
                    break;
            }

            return Convert.ToChar(asciiValue);
        }
    }
}
