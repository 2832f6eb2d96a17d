/*
 * Holds the EtherNet/IP input and output assembly instance numbers and sizes as strings, and emits
 * them as four report rows.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportEthernetIpProtocolData: TableListData
    {
        public string InputInstance { get; set; }
        public string InputSize { get; set; }
        public string OutputInstance { get; set; }
        public string OutputSize { get; set; }

        /// <summary>
        /// Each number is converted with a plain ToString, so the current culture decides its
        /// formatting.
        /// </summary>
        public ReportEthernetIpProtocolData(EthernetIpEntity entity)
        {
            InputInstance = entity.InputAssemblyInstance.ToString();
            InputSize = entity.InputAssemblySize.ToString();
            OutputInstance = entity.OutputAssemblyInstance.ToString();
            OutputSize = entity.OutputAssemblySize.ToString();
        }

        /// <summary>
        /// Output (target to originator) comes before input (originator to target). Each assembly
        /// has a labelled "Instance=n" row followed by a blank-key "Size=n" row; for example, an
        /// output instance of 150 gives a value of lblInstance's text, "=", then "150".
        /// </summary>
        public IEnumerable<TableListData> ToValues()
        {
            return new[]
                       {
                           new KeyValueData(Common.CommonResources.LocalizationResources.OutputAssemblyTargetOriginator, string.Format("{0}={1}", Common.CommonResources.LocalizationResources.lblInstance, OutputInstance)),
                           new KeyValueData("", string.Format("{0}={1}", Common.CommonResources.LocalizationResources.lblSize, OutputSize)),
                           new KeyValueData(Common.CommonResources.LocalizationResources.InputAssemblyOriginatorTarget, string.Format("{0}={1}", Common.CommonResources.LocalizationResources.lblInstance, InputInstance)),
                           new KeyValueData("", string.Format("{0}={1}", Common.CommonResources.LocalizationResources.lblSize, InputSize)),
                       };
        }
    }
}
