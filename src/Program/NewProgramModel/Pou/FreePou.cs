/*
 * Represents a subroutine with no state beyond what it inherits; other unit kinds can be converted
 * into it. Clone passes no id, while CopyFreePou and the conversions from event and free units
 * keep the source's Id.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    [Serializable]
    public sealed class FreePou : Subroutine
    {

        public FreePou() { }

        public FreePou(int number) : base(number) { }

        public FreePou(string freePouName, int pouIndex, int subroutineNumber)
            : base(freePouName, pouIndex, subroutineNumber)
        {

        }

        public FreePou(FreePou freePou, Guid? guid)
            : base(freePou, guid)
        {

        }

        public FreePou(PeriodicPou periodicPou) : base(periodicPou, periodicPou.Id) { }
        public FreePou(EventPou eventPou) : base(eventPou, eventPou.Id) { }
        public FreePou(FreePou pou) : base(pou, pou.Id) { }
        /// <summary>
        /// When built from a plain ladder unit, the subroutine Number stays 0 and the rungs are
        /// copied without their ids.
        /// </summary>
        public FreePou(IlLadderPou pou) : base(pou, null) { }

        public override object Clone()
        {
            return new FreePou(this, null);
        }

        public FreePou CopyFreePou()
        {
            return new FreePou(this, Id);
        }
    }
}
