/*
 * Data object kinds numbered 0 to 15 with no gaps. The default value 0 is TEXT, not NOT_DEFINED,
 * so an unset field reads as TEXT.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum DataObjectType
    {
        TEXT = 0,
        LABEL = 1,
        IMAGE = 2,
        IO_VALUE = 3,
        MEMORY_VALUE = 4,
        DATE_VALUE = 5,
        IP_VALUE = 6,
        PAGE_PARAMETER = 7,
        BIT_FIXED_VALUE = 8,
        DWORD_FIXED_VALUE = 9,
        CALL_FUNCTION = 10,
        TEMPORARY_VARIABLE = 11,
        TEMPORARY_STR_VARIABLE = 12,
        NOT_DEFINED = 13,
        ERROR_VALUE = 14,
        TEXT_UNICODE = 15,
    }
}
