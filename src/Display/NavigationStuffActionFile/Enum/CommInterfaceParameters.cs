/*
 * Parameter identifiers for a communication interface, numbered 0 to 11 without gaps. KP_SL_
 * members take 0 to 6 and KP_ETH_ members take 7 to 11.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum CommInterfaceParameters
    {
        KP_SL_HW = 0,
        KP_SL_BAUDRATE = 1,
        KP_SL_PARITY = 2,
        KP_SL_DATABITS = 3,
        KP_SL_STOPBITS = 4,
        KP_SL_MODBUSADDR = 5,
        KP_SL_POLARIZATION = 6,
        KP_ETH_IPMODE = 7,
        KP_ETH_IPADDR = 8,
        KP_ETH_IPMASK = 9,
        KP_ETH_IPGATEWAY = 10,
        KP_ETH_NETWORKNAME = 11,
    }
}
