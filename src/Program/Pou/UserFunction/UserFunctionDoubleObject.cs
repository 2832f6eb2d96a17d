/*
 * Holds a nullable 32-bit integer value for a user function object whose compiled kind is Double,
 * and exposes it for read-write monitoring as DINT. The setter raises a change notice only when
 * the value actually differs.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    [Serializable]
    public class UserFunctionDoubleObject : UserFunctionObject, IWritableValue<int>
    {
        [MonitorableField(MonitoredItem.Program, PLCObjects.FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "", LanguageModel.TypeClass.DINT)]
        private int? _value;

        [MonitorableValue(MonitoredItem.Program, PLCObjects.FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "", LanguageModel.TypeClass.DINT)]
        public int? Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Lifted nullable comparison: null against null counts as equal, so clearing an
                // already empty value raises nothing, while setting 0 over null still notifies.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false, true);
                }
            }
        }

        public override UserFunctionObjectCompiledType CompiledType
        {
            get { return UserFunctionObjectCompiledType.Double; }
        }
    }
}
