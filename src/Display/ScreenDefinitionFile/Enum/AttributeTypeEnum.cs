/*
 * Attribute kinds as single-bit flags from 0x01 to 0x80, so all eight fit one byte and combine by
 * OR, e.g. Value | Unit = 0x0C; None is 0.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    [Flags]
    public enum AttributeTypeEnum
    {
        None = 0x00,
        Number = 0x01,
        Definition = 0x02,
        Value = 0x04,
        Unit = 0x08,
        Min = 0x10,
        Max = 0x20,
        DefaultValue = 0x40,
        Key = 0x80
    }
}
