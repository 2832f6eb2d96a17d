namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Element roles; Serializable, so renaming members breaks stored data.
    /// </summary>
    [System.Serializable]
    public enum KindOfFunctionBlockElement
    {
        Input,
        Output,
        Parameter
    }

    public interface IFunctionBlockElement
    {
        KindOfFunctionBlockElement KindOf { get; }

        string Id { get; }

        string VisibleName { get; }

        object Value { get; set; }

        /// <summary>
        /// Sets the runtime value.
        /// </summary>
        /// <param name="value">
        ///  The value.
        ///  </param>
        /// <returns>
        ///  True if runtime value is valid.
        ///  </returns>
        bool SetRuntimeValue(object value);
    }

    /// <summary>
    /// Narrows Value to a reference type T, hiding the object-typed Value.
    /// </summary>
    internal interface IFunctionBlockElementGeneric<T> : IFunctionBlockElement
        where T : class
    {
        new T Value { get; set; }
    }
}
