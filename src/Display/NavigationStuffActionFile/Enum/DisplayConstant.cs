/*
 * Holds MaxPageParameter, a fixed limit of 5 read through a static property.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public class DisplayConstant
    {
        public static int MaxPageParameter
        {
            get
            {
                return 5;
            }
        }
    }
}
