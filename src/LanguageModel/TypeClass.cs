namespace JaldeMex.Automation.SoMachineBasic.LanguageModel
{
    /// <summary>
    /// The type of a value in the PLC language.
    /// </summary>
    public enum TypeClass
    {
        BOOL,
        BYTE,
        INT,
        UINT,
        DINT,
        UDINT,
        WORD,
        DWORD,
        REAL,
        TIME,
        Date,
        DoubleDate,
        TINT,
        TUINT,
        TDINT,
        TWORD,
        ANY_INT,
        ANY32,
        ANY32_ASYNC,
        Number,
        Literal,
        Variable
    }
}
