using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// DateFormat
    /// </summary>
    public enum DateFormat
    {
        /// <summary>
        /// N_A
        /// </summary>
        [StringEnumValue("N_A")]
        N_A = 0,
        /// <summary>
        /// DMY_DATE
        /// </summary>
        [StringEnumValue("dd/MM/yyyy")]
        DMY = 1,
        /// <summary>
        /// YMD_DATE
        /// </summary>
        [StringEnumValue("yyyy/MM/dd")]
        YMD = 2,
        /// <summary>
        /// MDY_DATE
        /// </summary>
        [StringEnumValue("MM/dd/yyyy")]
        MDY = 3,
    }
}
