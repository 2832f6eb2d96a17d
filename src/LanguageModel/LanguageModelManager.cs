namespace JaldeMex.Automation.SoMachineBasic.LanguageModel
{
    /// <summary>
    /// Entry point to the language model's knowledge of types.
    /// </summary>
    public class LanguageModelManager
    {
        private static readonly LanguageModelManager _instance = new LanguageModelManager();

        private readonly TypeInfo _typeInfo = new TypeInfo();

        public static LanguageModelManager Instance
        {
            get { return _instance; }
        }

        public TypeInfo TypeInfo
        {
            get { return _typeInfo; }
        }
    }

    public class TypeInfo
    {
        /// <summary>
        /// True for the types that hold a number.
        /// </summary>
        public bool IsNumber(TypeClass type)
        {
            switch (type)
            {
                case TypeClass.BOOL:
                case TypeClass.Literal:
                case TypeClass.Variable:
                case TypeClass.Date:
                case TypeClass.DoubleDate:
                    return false;
                default:
                    return true;
            }
        }
    }
}
