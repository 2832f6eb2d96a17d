/*
 * Represents a display object bound to a controller I/O channel, identified by I/O type, module
 * and channel, plus a hex display flag. ToString renders it as an address such as %IW1.3, and
 * KP_IOSerializer packs the fields into single bytes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    public class IoValue : KP_DataObject
    {
        public JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType TypeIO { get; set; }

        public int Module { get; set; }

        public int Channel { get; set; }

        public bool HexFlag { get; set; }

        public override DataObjectType Type
        {
            get { return DataObjectType.IO_VALUE; }
        }

        /// <summary>
        /// Empty because an I/O reference carries no temporary variable name.
        /// </summary>
        public override void UpdateTemporaryVariableId(Dictionary<string, int> tempVarIds)
        {
        }

        public override string ToString()
        {
            // Example: TypeIO AO_IO_Q, Module 2 and Channel 7 give "%Q2.7". An unmatched type
            // yields an empty prefix, giving "2.7".
            return string.Format("{0}{1}.{2}", TypeIoToString(TypeIO), Module, Channel);
        }

        /// <summary>
        /// Maps each I/O type to its address prefix. Any value outside the six listed cases,
        /// including casts from unknown bytes, maps to an empty string.
        /// </summary>
        private static string TypeIoToString(JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType type)
        {
            switch (type)
            {
                case JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType.AO_IO_I:
                    return "%I";
                case JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType.AO_IO_IW:
                    return "%IW";
                case JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType.AO_IO_IWS:
                    return "%IWS";
                case JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType.AO_IO_Q:
                    return "%Q";
                case JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType.AO_IO_QW:
                    return "%QW";
                case JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum.IOType.AO_IO_QWS:
                    return "%QWS";
                default:
                    return string.Empty;
            }
        }
    }
}
