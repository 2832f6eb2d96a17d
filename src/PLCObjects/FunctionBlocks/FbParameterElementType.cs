/*
 * Serializable parameter kind: None, Enumeration or Range, numbered 0 to 2.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    using System;

    [Serializable]
    public enum FbParameterElementType
    {
        None,
        Enumeration,
        Range
    }
}
