/*
 * Holds one row of a motion task table: its step number, the Pto it targets, its step type and
 * next action, and a set of motion values. All fields except Step, Type and Next are kept as
 * strings. The property setters only store the value, without raising change notifications, so
 * change tracking rests on the BaseEntity Dirty and LocalDirty flags, which the four deep-dirty
 * methods pass straight through. Load copies all thirteen fields from another step, Clone builds a
 * new step from them, and IsDefault tells whether the step targets any Pto.
 */
using System;

using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    public class MotionStep : BaseEntity, ICloneable
    {
        /// <summary>
        /// Numbered from 1 upward by the MotionTaskTable constructor.
        /// </summary>
        private int _step;
        /// <summary>
        /// Compared with PTO block addresses when the owning table is disposed. A null or empty
        /// value makes the step count as default.
        /// </summary>
        private string _pto;
        private MotionStepTypeEnum _type;
        private MotionStepNextEnum _next;
        /// <summary>
        /// Delay and the motion values are plain strings here. This class does no parsing or range
        /// checking; the table constructor sets Delay to "0".
        /// </summary>
        private string _delay;
        private string _event;
        private string _pos;
        private string _distance;
        private string _vel;
        private string _acc;
        private string _dec;
        private string _jerkRatio;
        private string _symbol;

        public int Step
        {
            get 
            {
                return this._step;
            }
            set
            {
                this._step = value;
            }
        }

        public string Pto
        {
            get
            {
                return this._pto;
            }
            set
            {
                this._pto = value;
            }
        }

        public MotionStepTypeEnum Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public MotionStepNextEnum Next
        {
            get
            {
                return _next;
            }
            set
            {
                _next = value;
            }
        }

        public string Delay
        {
            get
            {
                return this._delay;
            }
            set
            {
                this._delay = value;
            }
        }

        public string Event
        {
            get
            {
                return this._event;
            }
            set
            {
                this._event = value;
            }
        }

        public string Pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }

        public string Distance
        {
            get
            {
                return _distance;
            }
            set
            {
                _distance = value;
            }
        }

        public string Vel
        {
            get
            {
                return _vel;
            }
            set
            {
                _vel = value;
            }
        }

        public string Acc
        {
            get
            {
                return _acc;
            }
            set
            {
                _acc = value;
            }
        }

        public string Dec
        {
            get
            {
                return this._dec;
            }
            set
            {
                this._dec = value;
            }
        }

        public string JerkRatio
        {
            get
            {
                return this._jerkRatio;
            }
            set
            {
                this._jerkRatio = value;
            }
        }

        public string Symbol
        {
            get
            {
                return this._symbol;
            }
            set
            {
                this._symbol = value;
            }
        }

        /// <summary>
        /// A step owns no child objects, so the deep variants act only on its own flags.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
        }

        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }


        /// <summary>
        /// Copies every field declared here through the setters. A source that is not a MotionStep
        /// leaves this step unchanged, and BaseEntity state such as the dirty flags is not copied.
        /// </summary>
        public override void Load(BaseEntity source)
        {
            var src = source as MotionStep;
            {
                if (src != null)
                {
                    this.Step = src.Step;
                    this.Pto = src.Pto;
                    this.Type = src.Type;
                    this.Next = src.Next;
                    this.Delay = src.Delay;
                    this.Event = src.Event;
                    this.Pos = src.Pos;
                    this.Distance = src.Distance;
                    this.Vel = src.Vel;
                    this.Acc = src.Acc;
                    this.Dec = src.Dec;
                    this.JerkRatio = src.JerkRatio;
                    this.Symbol = src.Symbol;
                }
            }
        }

        /// <summary>
        /// Only Pto is checked. A step with Type, Vel or Delay set but no Pto still counts as
        /// default, and a step with only a Pto set does not.
        /// </summary>
        public bool IsDefault()
        {
            return string.IsNullOrEmpty(_pto);
        }

        /// <summary>
        /// Copies the same thirteen fields as Load into a new instance. Strings are immutable and
        /// enums are value types, so later edits to either step do not affect the other.
        /// MotionTaskTable relies on this when it loads or clones tables.
        /// </summary>
        public object Clone()
        {
            return new MotionStep
            {
                Step = this._step,
                Pto = this._pto,
                Type = this._type,
                Next = this._next,
                Delay = this._delay,
                Event = this._event,
                Pos = this._pos,
                Distance = this._distance,
                Vel = this._vel,
                Acc = this._acc,
                Dec = this._dec,
                JerkRatio = this._jerkRatio,
                Symbol = this._symbol
            };
        }
    }
}
