/*
 * Gives Grafcet steps a report entry that holds only what the ReportBasePlcObject base builds from
 * the step.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    internal class ReportFbGrafcet : ReportBasePlcObject
    {
        public ReportFbGrafcet(GrafcetStep graphcet) : base(graphcet)
        {
        }
    }
}
