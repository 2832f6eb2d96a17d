/*
 * Holds what is needed to place a Grafcet diagram in a report: the cell size, a rendered WPF
 * bitmap, and untyped controller and editor references.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public class ReportGrafcetDiagramData
    {
        public Size CellSize { get; set; }

        public RenderTargetBitmap ImageBuffer { get; set; }

        public object Controller { get; set; }

        public object GrafcetEditor { get; set; }
    }
}
