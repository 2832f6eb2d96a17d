/*
 * Models one rung of a program as two observable child collections, ladder elements and
 * instruction lines, plus a name, index, label, comment and two compiled instruction lists. Both
 * constructors subscribe to both collections, so every CollectionChanged event is reported as a
 * change of that collection property. The collection fields are readonly, so these subscriptions
 * last for the entity's lifetime. The deep dirty and clean methods handle the rung's own flags
 * first and then recurse into every child. The copy constructor and Clone both build new child
 * objects instead of sharing the source's children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    [Serializable]
    public class RungEntity : EntityId, ICloneable
    {
        #region Fields

        private readonly ObservableCollectionExtended<LadderEntity> _ladderElements;
        private readonly ObservableCollectionExtended<InstructionLineEntity> _instructionLines;
        private readonly IList<string> _compiledInstructionList;
        private readonly List<string> _bodyCompiledInstructions;
        private string _mainComment = string.Empty;

        private string _name = string.Empty;
        private int _rungIndex;
        private string _label = string.Empty;
        private bool _isLadderSelected;

        #endregion

        #region Properties

        public ObservableCollectionExtended<LadderEntity> LadderElements
        {
            get { return _ladderElements; }
        }

        public ObservableCollectionExtended<InstructionLineEntity> InstructionLines
        {
            get
            {
                return _instructionLines;
            }
        }

        /// <summary>
        /// Kept out of XML serialization, unlike the two observable collections above.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IList<string> CompiledInstructionList
        {
            get { return _compiledInstructionList; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<string> BodyCompiledInstructions
        {
            get { return _bodyCompiledInstructions; }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.RaisePropertyChanged("Name", true, true);
                }
            }
        }

        public int RungIndex
        {
            get
            {
                return _rungIndex;
            }
            set
            {
                if (_rungIndex != value)
                {
                    _rungIndex = value;
                    // Passes false as the second argument, unlike the Name, MainComment and Label
                    // setters.
                    this.RaisePropertyChanged("RungIndex", false, true);
                }
            }
        }

        public string MainComment
        {
            get
            {
                return _mainComment;
            }

            set
            {
                if (_mainComment != value)
                {
                    _mainComment = value;
                    this.RaisePropertyChanged("MainComment", true, true);
                }
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                if (_label != value)
                {
                    _label = value;
                    this.RaisePropertyChanged("Label", true, true);
                }
            }
        }

        public bool IsLadderSelected
        {
            get
            {
                return _isLadderSelected;
            }
            set
            {
                if (_isLadderSelected != value)
                {
                    _isLadderSelected = value;
                    // Passes false as the third argument, the only setter here that does so.
                    this.RaisePropertyChanged("IsLadderSelected", true, false);
                }
            }
        }
        #endregion

        #region Constructor

        public RungEntity()
            : base()
        {
            _ladderElements = new ObservableCollectionExtended<LadderEntity>();
            _instructionLines = new ObservableCollectionExtended<InstructionLineEntity>();
            _compiledInstructionList = new List<string>();
            _bodyCompiledInstructions = new List<string>();
            _isLadderSelected = false;
            // Reports collection changes with the same arguments the Name, MainComment and Label
            // setters use.
            _ladderElements.CollectionChanged += (s, e) => RaisePropertyChanged("LadderElements", true, true);
            _instructionLines.CollectionChanged += (s, e) => RaisePropertyChanged("InstructionLines", true, true);
        }

        /// <summary>
        /// Copies the scalar fields directly and rebuilds every child as a new LadderEntity or
        /// InstructionLineEntity. When rungGuid has a value, each child copy gets its source
        /// child's Id. When rungGuid is null, each child copy gets null instead. A null rungEntity
        /// throws on the first property read.
        /// </summary>
        public RungEntity(RungEntity rungEntity, Guid? rungGuid = null)
            : base(rungGuid)
        {
            _ladderElements = new ObservableCollectionExtended<LadderEntity>();
            _instructionLines = new ObservableCollectionExtended<InstructionLineEntity>();
            _compiledInstructionList = new List<string>();
            _bodyCompiledInstructions = new List<string>();

            _name = rungEntity.Name;
            _rungIndex = rungEntity.RungIndex;
            _label = rungEntity.Label;
            _mainComment = rungEntity.MainComment;
            _isLadderSelected = rungEntity.IsLadderSelected;

            if(rungEntity.LadderElements != null)
            {
                if (rungGuid.HasValue)
                {
                    // Deep copy preserving id.
                    foreach (var ladderEntity in rungEntity.LadderElements)
                    {
                        _ladderElements.Add(new LadderEntity(ladderEntity, ladderEntity.Id));
                    }
                }
                else
                {
                    // Deep copy without preserving id.
                    foreach (var ladderEntity in rungEntity.LadderElements)
                    {
                        _ladderElements.Add(new LadderEntity(ladderEntity, null));
                    }
                }                
            }

            if (rungEntity.InstructionLines != null)
            {
                if (rungGuid.HasValue)
                {
                    // Deep copy preserving id.
                    foreach (var instructionLineEntity in rungEntity.InstructionLines)
                    {
                        _instructionLines.Add(new InstructionLineEntity(instructionLineEntity, instructionLineEntity.Id));
                    }
                }
                else
                {
                    // Deep copy without preserving id.
                    foreach (var instructionLineEntity in rungEntity.InstructionLines)
                    {
                        _instructionLines.Add(new InstructionLineEntity(instructionLineEntity, null));
                    }
                }
            }


            // The strings are added to this rung's own new list, so later changes to either list
            // do not affect the other.
            if (rungEntity.CompiledInstructionList != null)
            {
                foreach (var instruction in rungEntity.CompiledInstructionList)
                {
                    _compiledInstructionList.Add(instruction);
                }
            }

            // Subscribed only after the children are added, so filling the copy raises no
            // LadderElements or InstructionLines change.
            _ladderElements.CollectionChanged += (s, e) => RaisePropertyChanged("LadderElements", true, true);
            _instructionLines.CollectionChanged += (s, e) => RaisePropertyChanged("InstructionLines", true, true);
        }

        #endregion

        #region Method
        /// <summary>
        /// Cleans the rung first, then every child. The loops iterate ToArray snapshots, so a
        /// collection change during a child's clean-up does not break the enumeration.
        /// </summary>
        public override void SetDeepClean()
        {
            this.SetClean();

            foreach (var ladderEntity in _ladderElements.ToArray())
            {
                ladderEntity.SetDeepClean();
            }
            foreach (var instructionLineEntity in _instructionLines.ToArray())
            {
                instructionLineEntity.SetDeepClean();
            }
        }

        /// <summary>
        /// Short-circuits in a fixed order: the rung's own Dirty flag, then ladder elements, then
        /// instruction lines. It returns at the first dirty one found.
        /// </summary>
        public override bool IsDeepDirty()
        {
            if (Dirty)
            {
                return true;
            }
            else
            {
                if (_ladderElements.Any(entity => entity.IsDeepDirty()))
                {
                    return true;
                }
                else
                {
                    if (_instructionLines.Any(instruction => instruction.IsDeepDirty()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Same order as IsDeepDirty but with the local flags, and the children are checked over
        /// snapshot arrays.
        /// </summary>
        public override bool IsLocalDeepDirty()
        {
            if (LocalDirty)
            {
                return true;
            }
            else
            {
                if (_ladderElements.ToArray().Any(entity => entity.IsLocalDeepDirty()))
                {
                    return true;
                }
                else
                {
                    if (_instructionLines.ToArray().Any(instruction => instruction.IsLocalDeepDirty()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same order as SetDeepClean, but the loops run over the live collections.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();

            foreach (var ladderEntity in _ladderElements)
            {
                ladderEntity.SetLocalDeepClean();
            }
            foreach (var instructionLineEntity in _instructionLines)
            {
                instructionLineEntity.SetLocalDeepClean();
            }
        }        

        public override void Load(BaseEntity source)
        {
            // Nothing to do.
        }

        /// <summary>
        /// Builds the copy through the public setters, so each value that differs from the new
        /// rung's defaults raises a change on the copy. Children are added after the constructor
        /// has subscribed, so each add also raises LadderElements or InstructionLines. Each ladder
        /// child comes from LadderEntity.Clone, which sends its type through the normalizing
        /// setter.
        /// </summary>
        public object Clone()
        {
            var cloneRung = new RungEntity()
            {
                Name = _name,
                RungIndex = _rungIndex,
                Label = _label,
                MainComment = _mainComment,
                IsLadderSelected = _isLadderSelected
            };

            foreach (var ladderElement in _ladderElements)
            {
                cloneRung.LadderElements.Add(ladderElement.Clone());
            }

            foreach (var instructionLine in _instructionLines)
            {
                cloneRung.InstructionLines.Add(instructionLine.Clone());
            }

            return cloneRung;
        }

        #endregion
    }
}
