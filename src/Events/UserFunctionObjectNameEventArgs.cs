/*
 * Event data naming a program organization unit together with an old and a new string value, all
 * three fixed by the constructor so that every handler sees the same reported change.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    public class UserFunctionObjectNameEventArgs : EventArgs
    {
        public ProgramOrganizationUnits Pou { get; private set; }
        public string OldUdfObj { get; private set; }
        public string NewUdfObj { get; private set; }
        public UserFunctionObjectNameEventArgs(ProgramOrganizationUnits pou, string oldUdfObj, string newUdfObj)
        {
            Pou = pou;
            OldUdfObj = oldUdfObj;
            NewUdfObj = newUdfObj;
        }
    }
}
