/*
 * Common base for report row classes, letting methods such as ToValues return mixed row kinds.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    public abstract class TableListData
    {
    }
}
