/*
 * A Subroutine subtype that adds only constructors and a Clone override; each constructor forwards
 * to a Subroutine base constructor.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    [Serializable]
    public sealed class PeriodicPou : Subroutine
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodicPou"/> class.
        /// </summary>
        public PeriodicPou()
            : base()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodicPou"/> class.
        /// </summary>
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
        { }

        /// <summary>
        /// Passes the source subroutine's own Id as the guid.
        /// </summary>
        public PeriodicPou(Subroutine subroutine) : 
            base(subroutine, subroutine.Id)
        {
            
        }

        /// <summary>
        /// Behaves like the two-argument copy constructor called with pou.Id.
        /// </summary>
        public PeriodicPou(PeriodicPou pou)
            : base(pou, pou.Id)
        {

        }

		/// <summary>
		/// Passes null as the guid rather than the source's Id.
		/// </summary>
		public PeriodicPou(IlLadderPou pou)
            : base(pou, null)
        {

        }
        #endregion


        /// <summary>
        /// Passes null as the guid, unlike PeriodicPou(PeriodicPou), which keeps the source Id.
        /// </summary>
        public override object Clone()
        {
           return new PeriodicPou(this, null);
        }
    }
}
