/*
 * Holds a nullable single-precision value for a user function object whose compiled kind is Float,
 * exposed for read-write monitoring as REAL, with change notices raised only on a real change.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    [Serializable]
    public class UserFunctionFloatObject : UserFunctionObject, IWritableValue<float>
    {
        [MonitorableField(MonitoredItem.Program, PLCObjects.FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "", LanguageModel.TypeClass.REAL)]
        private float? _value;

        [MonitorableValue(MonitoredItem.Program, PLCObjects.FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "", LanguageModel.TypeClass.REAL)]
        public float? Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Lifted float comparison: two nulls count as equal, but NaN never equals NaN, so
                // assigning NaN over NaN raises a notice on every assignment.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false, true);
                }
            }
        }

        public override UserFunctionObjectCompiledType CompiledType
        {
            get { return UserFunctionObjectCompiledType.Float; }
        }
    }
}
