/*
 * Error identifiers for a drive function block, each tagged with a StringEnumValue key. No member
 * has an explicit value, so they run in declaration order from 0 (NoError) to 9 (InternalError),
 * and adding or moving a member renumbers every member after it.
 */
using System.Resources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
    public enum DriveErrorId
    {
        /// <summary>
        /// NoError is 0, so default(DriveErrorId) reads as no error.
        /// </summary>
        [StringEnumValue("DriveErrorIdNoError")]
        NoError,
        [StringEnumValue("DriveErrorIdIoScannerError")]
        IoScannerError,
        [StringEnumValue("DriveErrorIdAtvOnFaultState")]
        AtvOnFaultState,
        [StringEnumValue("DriveErrorIdTimeoutError")]
        TimeoutError,
        [StringEnumValue("DriveErrorIdInvalidAtvStateError")]
        InvalidAtvStateError,
        [StringEnumValue("DriveErrorIdResetError")]
        ResetError,
        [StringEnumValue("DriveErrorIdStopActiveError")]
        StopActiveError,
        [StringEnumValue("DriveErrorIdAtvNotRunError")]
        AtvNotRunError,
        [StringEnumValue("DriveErrorIdInvalidAxisRefError")]
        InvalidAxisRefError,
        [StringEnumValue("DriveErrorIdInternalError")]
        InternalError
    }

}
