/*
 * Three graph kinds, numbered implicitly 0 to 2 in declaration order.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum Graph
    {
        BarGraph,
        VuMeter,
        DoubleBarGraph
    }
}
