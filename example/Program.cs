/*
 * Starts the host, loads the sample project, then looks up each address given on the command line
 * (or a default list) and prints the type and index of the PLC object found, or "none".
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Example
{
    /// <summary>
    /// Starts the library as the IDE does, loads the sample project and looks a few addresses up.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            SoMachineBasicContext context = Host.Start();
            // The lookups below must come after this load, since the project is indexed for lookup
            // when its load ends.
            Host.LoadProject(SampleProject.Fill);
            string[] addresses = args.Length > 0 ? args : new[] { "%I0.3", "%Q0.1", "%MW2", "%TM0", "%MW99" };
            foreach (string address in addresses)
            {
                BasePlcObject plcObject = context.PlcObjects.GetPlcObject(address);
                Console.WriteLine(plcObject == null
                    ? string.Format("{0}: none", address)
                    : string.Format("{0}: {1} (index {2})", address, plcObject.GetType().Name, plcObject.Index));
            }
            // Returns 0 even when some addresses resolve to no object.
            return 0;
        }
    }
}
