namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// A value of an enumeration whose members come from the device catalogue rather than from code.
    /// </summary>
    public class DynamiqueEnumType
    {
        public string Name { get; set; }

        public int Value { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as DynamiqueEnumType;
            return other != null && other.Value == Value && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
