using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// Entity to describe an instruction line.
    /// </summary>
    [Serializable]
    public class InstructionLineEntity : EntityId
    {
        private string _instructionLine;
        private string _comment;

        /// <summary>
        /// Gets or sets instruction line.
        /// </summary>
        /// <value>
        /// Instruction line.
        /// </value>
        public string InstructionLine
        {
            get
            {
                return _instructionLine;
            }

            set
            {
                // Ordinal string comparison; only a real change raises the notification and marks
                // the entity dirty.
                if (_instructionLine != value)
                {
                    _instructionLine = value;

                    RaisePropertyChanged("InstructionLine", true, true);
                }
            }
        }

        /// <summary>
        /// Gets or sets comment.
        /// </summary>
        /// <value>
        /// Comment.
        /// </value>
        public string Comment
        {
            get
            {
                return _comment;
            }

            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    RaisePropertyChanged("Comment", true, true);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionLineEntity"/> class.
        /// </summary>
        public InstructionLineEntity()
            : base()
        {
            // Both texts start empty rather than null so ToString and comparisons never see null.
            _instructionLine = string.Empty;
            _comment = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionLineEntity"/> class.
        /// </summary>
        /// <param name="instructionLineEntity">The instruction line entity.</param>
        /// <param name="instructionLineGuid">The instruction line GUID.</param>
        public InstructionLineEntity(InstructionLineEntity instructionLineEntity, Guid? instructionLineGuid)
            : base(instructionLineGuid)
        {
            // Fields are copied directly, so the copy starts without raising change notifications,
            // under the given id or one chosen by the base.
            _instructionLine = instructionLineEntity.InstructionLine;
            _comment = instructionLineEntity.Comment;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public InstructionLineEntity Clone()
        {
            // Unlike the copy constructor, this goes through the setters, so the clone raises
            // change notifications for any non-empty text and gets a new id.
            return new InstructionLineEntity()
            {
                InstructionLine = _instructionLine,
                Comment = _comment
            };
        }

        /// <summary>
        /// Sets the object to unmodified (only the Dirty flag and no child element).
        /// </summary>
        public override void SetDeepClean()
        {
            // The entity has no children, so deep clean only clears its own flag.
            SetClean();
        }

        /// <summary>
        /// Indicates whether the object is modified.
        /// </summary>
        /// <returns>
        /// true if the object or any children elements are dirty, else false.
        /// </returns>
        public override bool IsDeepDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Indicates whether the object is modified.
        /// </summary>
        /// <returns>
        /// true if the object or any children elements are dirty, else false.
        /// </returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty;
        }

        /// <summary>
        /// Sets the object to unmodified (only the Dirty flag and no child element).
        /// </summary>
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
        }

        /// <summary>
        /// Load an instruction line.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            // Occur into compilation result -> no use
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns only the instruction text; the comment is left out.
            return _instructionLine;
        }
    }
}
