/*
 * Static checks whose signature matches the contextual validation delegate that
 * FbParameterElementBase.IsValueValid runs before a parameter's intrinsic check. They look up the
 * current project's hardware and software configuration through SoMachineBasicContext.Instance.
 * Axis and motion-table values are matched to configured items by their enum's string value.
 * Velocity, acceleration and deceleration are range-checked against the limits of the block's own
 * axis output. A wrong block type, a null value or a wrong value type throws rather than returning
 * false. IsValueValid catches the exception and reports its message as a validation error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Validation
{
    public static class PtoFbParameterValidation
    {
        #region Validation delegates
        public static bool IsValidAxis(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            // These guards run before errors is assigned, so a bad argument ends the call with an
            // exception and no list is returned from here.
            if(!(fb is IPtoFunctionBlock)) { throw new ArgumentException("fb must be a IPtoFunctionBlock"); }
            if (value == null) { throw new ArgumentNullException("value"); }
            if (!(value is PtoAxis)) { throw new ArgumentException("value must be of type \"PtoAxis\""); }

            errors = new List<string>();
            var axis = (PtoAxis) value;
            // The enum's string value is compared with each output's Address, so it must match the
            // address text of a hardware output exactly.
            string axisFullName = StringEnum.GetStringValue(axis);
            // None means no axis is selected and passes without any hardware lookup.
            if (axis != PtoAxis.None)
            {
                // The axis is missing unless some output is configured, is of PTO type and has
                // this address. An empty output collection also counts as missing.
                var isNotExist = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs.All(item => !item.IsConfigured ||
                                                                                                                                           item.Type != PtoTypeEnum.PTO ||
                                                                                                                                           item.Address != axisFullName);
                if (isNotExist)
                {
                    // The localized message gets the axis string value as its only argument.
                    errors.Add(string.Format(LocalizationResources.AxisRefNotDefined, axisFullName));
                    return false;
                }
            }

            return true;
        }

        public static bool IsValidMotionTable(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            if(!(fb is IPtoFunctionBlock)) { throw new ArgumentException("fb must be a IPtoFunctionBlock"); }
            if (value == null) { throw new ArgumentNullException("value"); }
            if (!(value is PtoMotionTaskTable)) { throw new ArgumentException("value must be of type \"PtoMotionTaskTable\""); }

            errors = new List<string>();
            var motionTable = (PtoMotionTaskTable) value;
            string motionTableFullName = StringEnum.GetStringValue(motionTable);
            // As with the axis, None passes without looking at the software configuration.
            if (motionTable != PtoMotionTaskTable.None)
            {
                // The table counts as missing unless a configured motion task table has this
                // address.
                var isNotExist = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MotionTaskTables.All(item => item.Address != motionTableFullName || !item.IsConfigured);
                if (isNotExist)
                {
                    errors.Add(string.Format(LocalizationResources.MotionTableNotDefined, motionTableFullName));
                    return false;
                }
            }

            return true;
        }

        public static bool IsValidVelocity(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            if(!(fb is IPtoFunctionBlock)) { throw new ArgumentException("fb must be a IPtoFunctionBlock"); }
            if(value == null) { throw new ArgumentNullException("value"); }
            // The value is unboxed as int, so a boxed short or long throws here even though it is
            // numeric.
            if(!(value is int)) { throw new ArgumentException("value must be of type \"int\""); }

            errors = new List<string>();
            var ptoFB = fb as IPtoFunctionBlock;
            int val = (int)value;
            // An unconfigured block skips the hardware lookup, so any int is accepted.
            if (ptoFB.IsConfigured)
            {
                var hw = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
                // GetParameterByValuePropertyName is given "Axis", which in FbParameterElementBase
                // is the parameter Id that ValuePropertyName returns. Its stored Value is read,
                // not the value being checked.
                var ptoAxisParam = ptoFB.GetParameterByValuePropertyName("Axis");
                // The axis output is found by its address, as IsValidAxis does. A block configured
                // through a motion-task usage may have no axis (None), and then gets no axis check.
                var ptoAxis = hw.Cpu.PulseTrainOutputs.FirstOrDefault(item => item.Address == StringEnum.GetStringValue((PtoAxis)ptoAxisParam.Value));
                // If no output has that address or the output is not of PTO type, the velocity is
                // accepted.
                if (ptoAxis != null && ptoAxis.Type == PtoTypeEnum.PTO)
                {
                    // Both bounds are inclusive. With MaximumVelocity 100000, the value 100000
                    // passes and 100001 fails, as does -1.
                    if (val < 0 || val > ptoAxis.PtoObject.MaximumVelocity)
                    {
                        // The order of the arguments must match the resource's placeholders:
                        // visible name, lower bound 0, a null slot, the maximum's label, then the
                        // maximum in parentheses.
                        errors.Add(string.Format(Common.CommonResources.LocalizationResources.OutOfRangeParameterValueError1, fbParameter.VisibleName, 0, null,
                            Common.CommonResources.LocalizationResources.PtoMaxVelocity, "(" + ptoAxis.PtoObject.MaximumVelocity + ")"));
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool IsValidAcceleration(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            if(!(fb is IPtoFunctionBlock)) { throw new ArgumentException("fb must be a IPtoFunctionBlock"); }
            if(value == null) { throw new ArgumentNullException("value"); }
            if(!(value is int)) { throw new ArgumentException("value must be of type \"int\""); }

            errors = new List<string>();
            var ptoFB = fb as IPtoFunctionBlock;
            int val = (int)value;
            // Same flow as IsValidVelocity: the check only applies to a configured block whose
            // Axis parameter resolves to a PTO-type output.
            if (ptoFB.IsConfigured)
            {
                var hw = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
                var ptoAxisParam = ptoFB.GetParameterByValuePropertyName("Axis");
                var ptoAxis = hw.Cpu.PulseTrainOutputs.FirstOrDefault(item => item.Address == StringEnum.GetStringValue((PtoAxis)ptoAxisParam.Value));
                if (ptoAxis != null && ptoAxis.Type == PtoTypeEnum.PTO)
                {
                    // The lower bound here is 1, not 0, so an acceleration of 0 is rejected. With
                    // MaximumAcceleration 5000, values from 1 to 5000 pass.
                    if (val < 1 || val > ptoAxis.PtoObject.MaximumAcceleration)
                    {
                        // The lower bound 1 is passed as the second argument so the message shows
                        // the minimum this check uses.
                        errors.Add(string.Format(Common.CommonResources.LocalizationResources.OutOfRangeParameterValueError1, fbParameter.VisibleName, 1, null,
                            Common.CommonResources.LocalizationResources.PtoMaxAcceleration, "(" + ptoAxis.PtoObject.MaximumAcceleration + ")"));
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool IsValidDeceleration(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            if (!(fb is IPtoFunctionBlock)) { throw new ArgumentException("fb must be a IPtoFunctionBlock"); }
            if (value == null) { throw new ArgumentNullException("value"); }
            if (!(value is int)) { throw new ArgumentException("value must be of type \"int\""); }

            errors = new List<string>();
            var ptoFB = fb as IPtoFunctionBlock;
            int val = (int)value;
            if (ptoFB.IsConfigured)
            {
                var hw = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
                var ptoAxisParam = ptoFB.GetParameterByValuePropertyName("Axis");
                var ptoAxis = hw.Cpu.PulseTrainOutputs.FirstOrDefault(item => item.Address == StringEnum.GetStringValue((PtoAxis)ptoAxisParam.Value));
                if (ptoAxis != null && ptoAxis.Type == PtoTypeEnum.PTO)
                {
                    // As with acceleration, the accepted range is 1 to MaximumDeceleration
                    // inclusive.
                    if (val < 1 || val > ptoAxis.PtoObject.MaximumDeceleration)
                    {
                        errors.Add(string.Format(Common.CommonResources.LocalizationResources.OutOfRangeParameterValueError1, fbParameter.VisibleName, 1, null,
                            Common.CommonResources.LocalizationResources.PtoMaxDeceleration, "(" + ptoAxis.PtoObject.MaximumDeceleration + ")"));
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool IsValidLowVelocity(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            // The cast needs McHomePto itself, not just IPtoFunctionBlock, because the check reads
            // that block's HighVelocity parameter.
            if (!(fb is McHomePto)) { throw new ArgumentException("fb must be a McHomePto"); }
            if (value == null) { throw new ArgumentNullException("value"); }
            if (!(value is int)) { throw new ArgumentException("value must be of type \"int\""); }

            errors = new List<string>();
            var homePtoFB = fb as McHomePto;
            // The high velocity is read from the block's current stored value before the
            // configuration check, so it is compared with the high velocity already set, not with
            // a pending edit.
            int high = homePtoFB.HighVelocity.Value;
            int val = (int)value;
            if (homePtoFB.IsConfigured)
            {
                var hw = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
                var ptoAxisParam = homePtoFB.GetParameterByValuePropertyName("Axis");
                var ptoAxis = hw.Cpu.PulseTrainOutputs.FirstOrDefault(item => item.Address == StringEnum.GetStringValue((PtoAxis)ptoAxisParam.Value));
                if (ptoAxis != null && ptoAxis.Type == PtoTypeEnum.PTO)
                {
                    // The three checks run in order and only the first failure is reported. With
                    // MaximumVelocity 5000 and high velocity 1000, a low velocity of 2000 passes
                    // the first two checks and fails here at the third, against the high velocity.
                    if (val < 0)
                    {
                        errors.Add(string.Format(Common.CommonResources.LocalizationResources.NotGreaterOrEqualParameterValueError, fbParameter.VisibleName, 0, null));
                        return false;
                    }
                    if (val > ptoAxis.PtoObject.MaximumVelocity)
                    {
                        errors.Add(string.Format(Common.CommonResources.LocalizationResources.NotLessOrEqualParameterValueError, fbParameter.VisibleName,
                            Common.CommonResources.LocalizationResources.PtoMaxVelocity, "(" + ptoAxis.PtoObject.MaximumVelocity + ")"));
                        return false;
                    }
                    if (val > high)
                    {
                        // The message names the HighVelocity parameter by its VisibleName, so a
                        // forced field name on that parameter shows up here.
                        errors.Add(string.Format(Common.CommonResources.LocalizationResources.NotLessOrEqualParameterValueError, fbParameter.VisibleName, homePtoFB.HighVelocity.VisibleName,
                            "(" + high + ")"));
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool IsValidStartStep(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            // Here only these argument checks apply; any int that passes them is accepted.
            if (!(fb is IPtoFunctionBlock)) { throw new ArgumentException("fb must be a IPtoFunctionBlock"); }
            if (value == null) { throw new ArgumentNullException("value"); }
            if (!(value is int)) { throw new ArgumentException("value must be of type \"int\""); }

            errors = new List<string>();
            int val = (int)value;
            return true;
        }

        public static bool IsValidEndStep(IFunctionBlock fb, IFunctionBlockParameterElement fbParameter, Object value, out List<string> errors)
        {
            // As with the start step, only the argument checks apply and any int returns true.
            if (!(fb is IPtoFunctionBlock)) { throw new ArgumentException("fb must be a IPtoFunctionBlock"); }
            if (value == null) { throw new ArgumentNullException("value"); }
            if (!(value is int)) { throw new ArgumentException("value must be of type \"int\""); }

            errors = new List<string>();
            int val = (int)value;
            return true;
        }
        #endregion Validation delegates
    }
}
