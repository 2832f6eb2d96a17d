/*
 * Holds the axis check that drive function blocks use as their Axis validator. IsValidAxis accepts
 * DriveAxis.None outright. For any other axis, it requires the axis's StringEnum value to be an
 * address known to SoMachineBasicContext.Instance.PlcObjects.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive.Validation
{
    public static class DriveFbParameterValidation
    {
        public static bool IsValidAxis(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, object value, out List<string> errors)
        {
            // A block that is not a drive block, or a null value, throws before errors is
            // assigned. A value that is not a boxed DriveAxis fails at the cast below.
            if (!(fb is DriveFunctionBlockBase))
                throw new ArgumentException("fb must be a Drive FB");
            if (value == null)
                throw new ArgumentNullException("value");

            errors = new List<string>();
            bool addressFlag;
            // When the check fails, exactly one formatted message naming the axis text is added
            // and false is returned.
            if ((DriveAxis)value != DriveAxis.None && (!SoMachineBasicContext.Instance.PlcObjects.ContainsAddress(StringEnum.GetStringValue((DriveAxis) value), out addressFlag)))
            {
                errors.Add(string.Format(LocalizationResources.DriveAxisNotDefined, StringEnum.GetStringValue((DriveAxis)value)));
                return false;
            }
            return true;
        }
    }
}
