/*
 * Holds a nullable 16-bit value for a user function object of compiled kind Word, monitored
 * read-write as INT, and lists the addresses of its 16 single bits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    [Serializable]
    public class UserFunctionWordObject : UserFunctionObject, IWritableValue<Int16>, IWordBitExtraction
    {
        [MonitorableField(MonitoredItem.Program, PLCObjects.FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "", LanguageModel.TypeClass.INT)]
        private Int16? _value;

        [MonitorableValue(MonitoredItem.Program, PLCObjects.FunctionBlocks.AccessRight.ReadWrite, ValuePropertyName, "", LanguageModel.TypeClass.INT)]
        public Int16? Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Notifies only on a real change; null against null counts as equal.
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(ValuePropertyName, false, true);
                }
            }
        }

        public IEnumerable<String> GetWordBitExtractionAddress
        {
            get
            {
                // A new list is built on each read. For an Address of "%udf0.varw1" it yields
                // "%UDF0.VARW1:X0" through "%UDF0.VARW1:X15", formatted with invariant culture and
                // upper-cased as a whole.
                List<String> addresses = new List<String>();
                for (int i = 0; i < 16; i++)
                {
                    addresses.Add(String.Format(CultureInfo.InvariantCulture, "{0}:X{1}", Address, i).ToUpperInvariant());
                }
                return addresses;
            }
        }

        public override UserFunctionObjectCompiledType CompiledType
        {
            get { return UserFunctionObjectCompiledType.Word; }
        }
    }
}
