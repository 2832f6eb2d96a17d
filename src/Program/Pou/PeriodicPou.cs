/*
 * Defines a sealed subroutine variant whose constructors all forward to Subroutine. They differ
 * only in the source object and the guid passed along. Copies from a Subroutine, or from another
 * PeriodicPou through the one-argument constructor, pass the source's Id. The IlLadderPou
 * constructor and Clone pass null.
 */
using System;

using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    [Serializable]
    public sealed class PeriodicPou : Subroutine
    {
        #region Constructors

        public PeriodicPou()
            : base()
        {
        }

        public PeriodicPou(int number)
            : base(number)
        {
        }

        public PeriodicPou(string name)
            : base(name)
        {
        }

        public PeriodicPou(PeriodicPou periodicPou, Guid? guid)
            : base(periodicPou, guid)
        {
        }

        public PeriodicPou(Subroutine subroutine)
            : base(subroutine, subroutine.Id)
        {
        }

        public PeriodicPou(PeriodicPou pou)
            : base(pou, pou.Id)
        {
        }

        public PeriodicPou(IlLadderPou pou)
            : base(pou, null)
        {
        }

        #endregion

        /// <summary>
        /// The null literal selects the two-argument copy constructor, so the guid passed on is
        /// null.
        /// </summary>
        public override object Clone()
        {
            return new PeriodicPou(this, null);
        }
    }
}
