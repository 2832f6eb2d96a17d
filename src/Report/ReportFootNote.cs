/*
 * Pairs a footnote identifier with its text.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportFootNote
    {
        public string FootNoteId { get; set; }
        public string Text { get; set; }
    }
}
