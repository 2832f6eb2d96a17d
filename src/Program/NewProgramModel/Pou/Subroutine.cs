/*
 * Abstract ladder unit that is called by number and keeps track of the rungs that call it. The
 * call list works as a set guarded by Contains, and IsCalled is computed from it. Each add or
 * remove that actually changes the list raises an IsCalled notification. Every constructor,
 * including the copy constructors, starts with no calls, so a copy reports IsCalled false until
 * callers register again. Load leaves the existing calls untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    [Serializable]
    public abstract class Subroutine : IlLadderPou
    {
        #region Private attributes

        private readonly List<RungEntity> _calls;
        private int _number;

        #endregion

        #region Properties

        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                if (_number != value)
                {
                    _number = value;
                    RaisePropertyChanged("Number");
                }
            }
        }

        /// <summary>
        /// Excluded from XML; its value comes only from the call list.
        /// </summary>
        [XmlIgnore]
        public bool IsCalled
        {
            get { return _calls.Any(); }
        }

        #endregion

        #region Constructor

        protected Subroutine()
        {
            _calls = new List<RungEntity>();
        }

        protected Subroutine(int number)
        {
            _calls = new List<RungEntity>();
            _number = number;
        }

        protected Subroutine(string name)
            : base(name)
        {
            _calls = new List<RungEntity>();
        }

        protected Subroutine(string name, int index, int number)
            : base(name, index)
        {
            _calls = new List<RungEntity>();
            _number = number;
        }

        protected Subroutine(Subroutine subroutine, Guid? guid)
            : base(subroutine, guid)
        {
            _calls = new List<RungEntity>();
            _number = subroutine.Number;
        }

        protected Subroutine(IlLadderPou pou, Guid? guid)
            : base(pou, guid)
        {
            // A unit built from a plain IlLadderPou keeps Number at 0.
            _calls = new List<RungEntity>();
        }

        #endregion

        #region Public methods

        public void AddCall(RungEntity callingRung)
        {
            // Adding a rung that is already registered does nothing and raises no notification.
            if (!_calls.Contains(callingRung))
            {
                _calls.Add(callingRung);
                RaisePropertyChanged("IsCalled");
            }
        }

        public void RemoveCall(RungEntity callingRung)
        {
            // Removing a rung that is not registered does nothing and raises no notification.
            if (_calls.Contains(callingRung))
            {
                _calls.Remove(callingRung);
                RaisePropertyChanged("IsCalled");
            }
        }

        public override void Load(BaseEntity source)
        {
            base.Load(source);
            var subroutineSource = source as Subroutine;
            if (subroutineSource != null)
            {
                // Goes through the setter, so a change is raised only when the number differs.
                Number = subroutineSource.Number;
            }
        }
        #endregion
    }
}
