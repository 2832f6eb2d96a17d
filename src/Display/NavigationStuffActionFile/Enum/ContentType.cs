/*
 * Content kinds, 19 members numbered contiguously from 0x00 to 0x12. NA is 0, so a
 * default-initialised ContentType field reads as NA.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum ContentType
    {
        NA = 0,
        CustomText = 0x1,
        LabelText = 0x2,
        Image = 0x3,
        MemoryVariable = 0x4,
        IOVariable = 0x5,
        Symbol = 0x6,
        BitValue = 0x7,
        WordValue = 0x8,
        TemporaryVariable = 0x9,
        PageParameter = 0x0A,
        Function = 0x0B,
        DateSystem = 0x0C,
        TemporaryStrVariable = 0x0D,
        IOBitVariable = 0x0E,
        MemoryBitVariable = 0x0F,
        Bargraph_VuMeter = 0x10,
        NullValue = 0x11,
        /// <summary>
        /// Error has the highest value, 0x12 (18).
        /// </summary>
        Error = 0x12,
    }
}
