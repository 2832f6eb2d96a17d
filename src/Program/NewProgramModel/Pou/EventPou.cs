/*
 * Represents a subroutine tied to an event: it adds the LinkedEvent name to the state inherited
 * from the ladder subroutine. The constructor that takes an EventPou and a guid also copies
 * LinkedEvent. The conversions from Subroutine and IlLadderPou leave it null.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    [Serializable]
    public sealed class EventPou : Subroutine
    {
        private string _linkedEvent;

        public string LinkedEvent
        {
            get
            {
                return _linkedEvent;
            }
            set
            {
                if (_linkedEvent != value)
                {
                    _linkedEvent = value;
                    RaisePropertyChanged("LinkedEvent");
                }
            }
        }

        public EventPou() { }

        public EventPou(int number, string linkedEvent) : base(number)
        {
            _linkedEvent = linkedEvent;
        }

        public EventPou(EventPou eventPou, Guid? guid) : base(eventPou, guid)
        {
            _linkedEvent = eventPou.LinkedEvent;
        }

        /// <summary>
        /// Keeps the source subroutine's Id. The IlLadderPou conversion passes no id, so its rungs
        /// are copied without their ids.
        /// </summary>
        public EventPou(Subroutine subroutine) : base(subroutine, subroutine.Id) { }
        public EventPou(EventPou pou) : base(pou, pou.Id) { }
        public EventPou(IlLadderPou pou) : base(pou, null) { }

        public override void Load(BaseEntity source)
        {
            base.Load(source);

            var eventSource = source as EventPou;
            if (eventSource != null)
            {
                // Goes through the setter, so a change is raised only when the value differs.
                LinkedEvent = eventSource.LinkedEvent;
            }
        }

        public override object Clone()
        {
            // Passing no guid means the copy's rungs are new RungEntity copies that do not keep
            // their ids.
            return new EventPou(this, null);
        }
    }
}
