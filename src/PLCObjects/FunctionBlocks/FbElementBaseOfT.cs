/*
 * Adds a typed view of the base element's object Value for reference types, through an explicit
 * interface implementation.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Validation;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    [Serializable]
    public abstract class FbElementBase<T> : FbElementBase, IFunctionBlockElementGeneric<T> where T : class
    {
        protected FbElementBase()
        {
        }

        T IFunctionBlockElementGeneric<T>.Value
        {
            // Reading casts the stored object to T, which throws InvalidCastException for a non-T
            // value; null passes through.
            get { return (T) Value; }
            set { Value = value; }
        }
    }
}
