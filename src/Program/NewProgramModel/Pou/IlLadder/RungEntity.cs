/*
 * Represents one rung holding ladder elements, instruction lines and a list of compiled
 * instruction strings, plus a name, label, comment, index and selection flag. Both child
 * collections are created once per instance and report any change as PropertyChanged under their
 * own property name. The copy constructor rebuilds every child with its copy constructor and can
 * preserve ids, while Clone rebuilds children through their Clone methods. The dirty checks
 * combine the rung's own flags with those of every ladder element and instruction line, and the
 * clean methods cascade the same way.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder
{
    [Serializable]
    public class RungEntity : EntityId, ICloneable
    {
        #region Fields

        /// <summary>
        /// Readonly, so the CollectionChanged handlers hooked in the constructors stay attached.
        /// XmlSerializer fills get-only collection properties by adding to the existing instance,
        /// which raises LadderElements for each item read.
        /// </summary>
        private readonly ObservableCollection<LadderEntity> _ladderElements;
        private readonly ObservableCollection<InstructionLineEntity> _instructionLines;
        /// <summary>
        /// Excluded from XML through its property. It is copied by the copy constructor but not by
        /// Clone, and it takes no part in the dirty checks.
        /// </summary>
        private readonly IList<string> _compiledInstructionList;

        private string _mainComment = string.Empty;
        private string _name = string.Empty;
        private string _label = string.Empty;
        private int _rungIndex;
        private bool _isLadderSelected;

        #endregion

        #region Properties

        public ObservableCollection<LadderEntity> LadderElements { get { return _ladderElements; } }

        public ObservableCollection<InstructionLineEntity> InstructionLines { get { return _instructionLines; } }

        /// <summary>
        /// Compiled instruction list of this rung.
        /// </summary>
        [XmlIgnore]
        public IList<string> CompiledInstructionList
        {
            get { return _compiledInstructionList; }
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
                    RaisePropertyChanged("Name");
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
                    RaisePropertyChanged("RungIndex", false);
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
                    RaisePropertyChanged("MainComment");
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
                    RaisePropertyChanged("Label");
                }
            }
        }

        /// <summary>
        /// SMB workbench feature : (strange) selection of the ladder at the creation
        /// </summary>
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
                    RaisePropertyChanged("IsLadderSelected", true, false);
                }
            }
        }
        #endregion

        #region Constructor
        public RungEntity() : base()
		{
            _ladderElements = new ObservableCollection<LadderEntity>();
            // The event args are ignored, so any add, remove, replace, move or reset is reported
            // only as a change of the whole collection property.
            _ladderElements.CollectionChanged += (s, e) => RaisePropertyChanged("LadderElements");
            _instructionLines = new ObservableCollection<InstructionLineEntity>();
            _instructionLines.CollectionChanged += (s, e) => RaisePropertyChanged("InstructionLines");
            _compiledInstructionList = new List<string>();
            _isLadderSelected = false;
        }

        /// <summary>
        /// Scalar fields are copied directly, so no notifications fire. When rungGuid is given,
        /// every ladder element and instruction line is rebuilt with its own source Id; when it is
        /// null, null is passed for every child too.
        /// </summary>
        public RungEntity(RungEntity rungEntity, Guid? rungGuid = null) : base(rungGuid)
        {
            _ladderElements = new ObservableCollection<LadderEntity>();
            _instructionLines = new ObservableCollection<InstructionLineEntity>();
            _compiledInstructionList = new List<string>();
            
            _name = rungEntity.Name;
            _rungIndex = rungEntity.RungIndex;
            _label = rungEntity.Label;
            _mainComment = rungEntity.MainComment;
            _isLadderSelected = rungEntity.IsLadderSelected;

            if (rungEntity.LadderElements != null)
            {
                
                if(rungGuid != null)
                {
                    foreach (var ladder in rungEntity.LadderElements)
                    {
                        _ladderElements.Add(new LadderEntity(ladder, ladder.Id));
                    }
                }
                else
                {
                    foreach (var ladder in rungEntity.LadderElements)
                    {
                        _ladderElements.Add(new LadderEntity(ladder, null));
                    }
                 }
            }
            
            if (rungEntity.InstructionLines != null)
            {  
                if(rungGuid != null)
                {
                    foreach (var instructionLine in rungEntity.InstructionLines)
                    {
                        _instructionLines.Add(new InstructionLineEntity(instructionLine, instructionLine.Id));
                    }
                }
                else
                {
                    foreach (var instructionLine in rungEntity.InstructionLines)
                    {
                        _instructionLines.Add(new InstructionLineEntity(instructionLine, null));
                    }
                 }
            
            }
            
            if (rungEntity.CompiledInstructionList != null)
            {
                foreach (var instructionLine in rungEntity.CompiledInstructionList)
                {
                    _compiledInstructionList.Add(instructionLine);
                }
            }

            // Hooked only after the copies are added, so filling the new collections raises no
            // LadderElements or InstructionLines notification.
            _ladderElements.CollectionChanged += (s, e) => RaisePropertyChanged("LadderElements");
            _instructionLines.CollectionChanged += (s, e) => RaisePropertyChanged("InstructionLines");
        }
        #endregion

        #region SetDeepClean
        /// <summary>
        /// Cleans the rung, then every child. Iterating ToArray snapshots means a child call that
        /// changes a collection cannot break the loop.
        /// </summary>
        public override void SetDeepClean()
        {
            SetClean();
            foreach (var ladder in _ladderElements.ToArray())
            {
                ladder.SetDeepClean();
            }
            foreach (var instruction in _instructionLines.ToArray())
            {
                instruction.SetDeepClean();
            }
        }
        #endregion
        #region IsDeepDirty
        public override bool IsDeepDirty()
        {
            // True if the rung itself is dirty or any child reports deep dirt. Any stops at the
            // first dirty child, and an empty rung depends on Dirty alone.
            return Dirty || _ladderElements.ToArray().Any(entity => entity.IsDeepDirty()) || _instructionLines.ToArray().Any(instruction => instruction.IsDeepDirty());
        }
        #endregion
        #region IsLocalDeepDirty
        public override bool IsLocalDeepDirty()
        {
            // Same combination using the local flags. For example, a rung whose own LocalDirty is
            // false but whose third ladder element is locally dirty returns true.
            return LocalDirty || _ladderElements.ToArray().Any(entity => entity.IsLocalDeepDirty()) || _instructionLines.ToArray().Any(instruction => instruction.IsLocalDeepDirty());
        }
        #endregion
        #region SetLocalDeepClean
        public override void SetLocalDeepClean()
        {
            SetLocalClean();
            foreach (var ladder in _ladderElements.ToArray())
            {
                ladder.SetLocalDeepClean();
            }
            foreach (var instruction in _instructionLines.ToArray())
            {
                instruction.SetLocalDeepClean();
            }
        }
        #endregion

        #region Public Methods

        public override void Load(BaseEntity source)
        {
        }

        /// <summary>
        /// Goes through the parameterless constructor and the public setters, so each changed
        /// property and each added child raises a notification on the clone. Children are copied
        /// with their Clone methods, no guid is passed for the rung, and the compiled instruction
        /// list is left empty.
        /// </summary>
        public object Clone()
        {
            var clone = new RungEntity
            {
                Name = _name,
                RungIndex =_rungIndex,                
                Label =_label,
                MainComment = _mainComment,    
                IsLadderSelected  = _isLadderSelected                           
            };

            foreach (var ladderEntity in _ladderElements)
            {
                clone.LadderElements.Add(ladderEntity.Clone());
            }

            foreach (var instructionLineEntity in _instructionLines)
            {
                clone.InstructionLines.Add(instructionLineEntity.Clone());
            }
            
            return clone;
        }
        #endregion
    }
}
