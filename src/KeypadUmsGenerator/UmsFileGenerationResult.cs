namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator
{
    /// <summary>
    /// Immutable generation result shared by the UMS generators.
    /// </summary>
    internal sealed class UmsFileGenerationResult : IUmsFileGenerationResult
    {
        private readonly bool _isSucceeded;
        private readonly byte[] _data;

        private UmsFileGenerationResult(bool isSucceeded, byte[] data)
        {
            _isSucceeded = isSucceeded;
            _data = data;
        }

        /// <summary>
        /// Creates a successful result that owns <paramref name="data"/>.
        /// </summary>
        /// <param name="data">The generated file, never null.</param>
        internal static UmsFileGenerationResult Success(byte[] data)
        {
            return new UmsFileGenerationResult(true, data);
        }

        /// <summary>
        /// Creates a failed result, whose data is empty.
        /// </summary>
        internal static UmsFileGenerationResult Failure()
        {
            return new UmsFileGenerationResult(false, new byte[0]);
        }

        /// <summary>
        /// Gets whether the file could be generated.
        /// </summary>
        public bool IsSucceeded
        {
            get { return _isSucceeded; }
        }

        /// <summary>
        /// Gets a copy of the generated file, so that callers cannot alter this result.
        /// </summary>
        public byte[] GetUmsData()
        {
            return (byte[])_data.Clone();
        }
    }
}
