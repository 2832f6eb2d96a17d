using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The PTO MotionTaskTable report.
    /// </summary>
    public class ReportPtoMotionTaskTable : ReportBasePlcObject
    {
        /// <summary>
        /// is the table configured?
        /// </summary>
        public bool IsConfigured { get; protected set; }

        /// <summary>
        /// The configured flag.
        /// </summary>
        public string Configured { get; protected set; }

        /// <summary>
        /// The motion steps.
        /// </summary>
        public List<ReportPtoMotionTaskStep> MotionSteps { get; protected set; }

        /// <summary>
        /// Define if PTO is configured for probe event window only.
        /// </summary>
        public bool ProbeEventWindowOnly { get; protected set; }

        /// <summary>
        /// The probe event position window.
        /// </summary>
        public string ProbeEventPosition { get; protected set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="motionTaskTable">The motion task table to exploit.</param>
        public ReportPtoMotionTaskTable(MotionTaskTable motionTaskTable) : base(motionTaskTable)
        {
            // IsConfigured keeps the raw flag, while Configured holds its display form produced by
            // ToXValue.
            IsConfigured = motionTaskTable.IsConfigured;
            Configured = motionTaskTable.IsConfigured.ToXValue();
            MotionSteps = new List<ReportPtoMotionTaskStep>();
            //Search the last configured step
            var lastOne = motionTaskTable.MotionSteps.OrderBy(s => s.Step).LastOrDefault(s => s.Type != MotionStepTypeEnum.None);

            // If no step has a type, MotionSteps stays empty.
            if (lastOne != null)
            {
                foreach (var ms in motionTaskTable.MotionSteps.OrderBy(s => s.Step).Where(s => s.Step <= lastOne.Step))
                {
                    MotionSteps.Add(new ReportPtoMotionTaskStep(ms));
                }
            }
            ProbeEventWindowOnly = motionTaskTable.ProbeEventWindowOnly;
            // The window is shown as "first - last", for example "100 - 250"; when the probe
            // option is off it stays null.
            if (motionTaskTable.ProbeEventWindowOnly)
            {
                ProbeEventPosition = string.Format("{0} - {1}", motionTaskTable.FirstPosition, motionTaskTable.LastPosition);
            }
        }
    }
}
