/*
 * Holds a GRAFCET program as an observable collection of linked elements and marks the POU dirty
 * whenever that collection changes. It does this by subscribing to CollectionChanged and moving
 * the subscription whenever Elements is given a new collection. The copy constructor either clones
 * every element, records each original id against its clone's id and rewires the clones' From and
 * To links to point at clones, or, when an id is restored, reuses the source's element instances.
 * Dirty checks and clean calls cascade from the POU to each element and on to that element's own
 * step or transition POU. InitIndexes renumbers step POUs and transition rungs by their order in
 * the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// Store the grafcet pou
    /// </summary>
    [Serializable]
    public class GrafcetPou : ProgramOrganizationUnits
    {
        #region Private Attributes

        private ObservableCollection<IGrafcetElement> _elements;
        /// <summary>
        /// Filled only by the cloning copy constructor; it stays empty after default construction
        /// and when an id is restored.
        /// </summary>
        private readonly Dictionary<Guid, Guid> _dictOldIdNewId;
        #endregion

        #region Public Properties

        public ObservableCollection<IGrafcetElement> Elements 
        {
            get { return _elements; }
            set 
            { 
                // ObservableCollection does not overload !=, so this compares references;
                // reassigning the same collection does nothing.
                if(_elements != value)
                {
                    // Unsubscribing before the swap stops the old collection from marking this POU
                    // dirty after it has been replaced.
                    ElementsUnSubscribe();
                   _elements = value;
                    ElementsSubscribe();
                   RaisePropertyChanged("Elements", true, true);
                }
            } 
        }

        /// <summary>
        /// gets the mapping from original element ids to cloned element ids
        /// </summary>
        public Dictionary<Guid, Guid> DictOldIdNewId
        {
            get { return _dictOldIdNewId; }
        }

        /// <summary>
        /// GetAllIlLadderPous
        /// </summary>
        public IEnumerable<IlLadderPou> GetAllIlLadderPous
        {
            get
            {
                // A new list is built on each read: step POUs first, then transition POUs, each
                // group in element order.
                List<IlLadderPou> list = new List<IlLadderPou>();
                if (_elements != null)
                {
                    // all GrafcetStep
                    foreach (GrafcetNodeStep item in _elements.OfType<GrafcetNodeStep>())
                    {
                        list.Add(item.StepIlLadderPou);
                    }
                    // all transitions
                    foreach (GrafcetTransition item in _elements.OfType<GrafcetTransition>())
                    {
                        list.Add(item.TransitionPou);
                    }
                }
                return list;
            }
        }
        #endregion

        #region Constructor

        public GrafcetPou()
        {
            _elements = new ObservableCollection<IGrafcetElement>();
            _dictOldIdNewId = new Dictionary<Guid, Guid>();
            ElementsSubscribe();
            LanguageType = LanguageType.Grafcet;
        }

        public GrafcetPou(GrafcetPou grafcetPou): this(grafcetPou, null)
        {
        }

        /// <summary>
        /// Constructor: CopyCtr
        /// </summary>
        public GrafcetPou(GrafcetPou grafcetPou, Guid? idRestored)
            : base(grafcetPou, idRestored)
        {
            // Subscribed before the elements are added, so each Add below raises CollectionChanged
            // and calls ForceDirty.
            _elements = new ObservableCollection<IGrafcetElement>();
            ElementsSubscribe();
            _dictOldIdNewId = new Dictionary<Guid, Guid>();
            foreach (IGrafcetElement e in grafcetPou.Elements)
            {                            
                // Without a restored id the elements are cloned and mapped; with one, the same
                // element objects are shared with the source and no mapping is recorded.
                if (idRestored == null)
                {
                    var clone = e.Clone() as IGrafcetElement;
                    _elements.Add(clone);
                    // Dictionary.Add throws if two source elements share an id.
                    _dictOldIdNewId.Add(e.Id, clone.Id);
                }
                else
                {
                    _elements.Add(e);
                }
            }
            ReplaceElements(_dictOldIdNewId);
            LanguageType = LanguageType.Grafcet;
        }

        /// <summary>
        /// Cloned elements still point at the source's elements, because Clone copies the From and
        /// To references. Each link is replaced by the element in this collection whose id is the
        /// mapped id of the old target. A link to an element missing from the source collection
        /// makes the dictionary lookup throw KeyNotFoundException, and First throws if no element
        /// has the mapped id.
        /// </summary>
        private void ReplaceElements(Dictionary<Guid, Guid> dictOldIdNewId)
        {
            // An empty map means the elements were shared rather than cloned, or there were none,
            // so their links already point at elements in this collection.
            if (!dictOldIdNewId.Any())
            {
                return;
            }
            foreach (IGrafcetElement grafcetElement in _elements)
            {
                var singleIsingleO = grafcetElement as GrafcetSingleInputOutputElement;
                if (singleIsingleO != null)
                {
                    if (singleIsingleO.From != null)
                    {
                        singleIsingleO.From = _elements.First(e => e.Id == dictOldIdNewId[singleIsingleO.From.Id]);                        
                    }                    
                    if (singleIsingleO.To != null)
                    {
                        singleIsingleO.To = _elements.First(e => e.Id == dictOldIdNewId[singleIsingleO.To.Id]);
                    }
                }
                var singleIMultipleO = grafcetElement as GrafcetMultipleOutputsElement;
                if (singleIMultipleO != null)
                {
                    if (singleIMultipleO.From != null)
                    {
                        singleIMultipleO.From = _elements.First(e => e.Id == dictOldIdNewId[singleIMultipleO.From.Id]);
                    }
                    // The target ids are saved before Clear empties the list, then each target is
                    // re-added in its original order.
                    var savedTo = singleIMultipleO.To.Select(e=>e.Id).ToList();
                    singleIMultipleO.To.Clear();
                    foreach (var oldId in savedTo)
                    {
                        singleIMultipleO.To.Add(_elements.First(e => e.Id == dictOldIdNewId[oldId]));
                    }
                }
                var multipleISingleO = grafcetElement as GrafcetMultipleInputsElement;
                if (multipleISingleO != null)
                {
                    // The same save, clear and re-add as for multiple outputs, applied here to the
                    // inputs.
                    var savedFrom = multipleISingleO.From.Select(e => e.Id).ToList();
                    multipleISingleO.From.Clear();
                    foreach (var oldId in savedFrom)
                    {
                        multipleISingleO.From.Add(_elements.First(e => e.Id == dictOldIdNewId[oldId]));
                    }
                    if (multipleISingleO.To != null)
                    {
                        multipleISingleO.To = _elements.First(e => e.Id == dictOldIdNewId[multipleISingleO.To.Id]);
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        private void ElementsUnSubscribe()
        {
            if(_elements != null)
            {
                _elements.CollectionChanged -= ElementsOnCollectionChanged;
            }
        }

        private void ElementsSubscribe()
        {
            if(_elements != null)
            {
                _elements.CollectionChanged += ElementsOnCollectionChanged;
            }
        }

        /// <summary>
        /// Only adding, removing, moving or replacing elements lands here; changes inside an
        /// element are picked up by IsDeepDirty instead.
        /// </summary>
        private void ElementsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ForceDirty();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get elements of type
        /// </summary>
        public IEnumerable<T> GetElementsOfType<T>()
               where T : IGrafcetElement
        {
            // OfType is lazy, so the result reflects the collection as it is when enumerated, not
            // when this method is called.
            return _elements.OfType<T>();
        }

        /// <summary>
        /// function to get the parent grafcet element by its pou id
        /// </summary>
        public IGrafcetElement GetParentGrafcetElementByPouId(Guid pouId)
        {
            // Steps are searched before transitions, and null is returned when no element owns a
            // POU with this id.
            var grafcetNodeStep = _elements.OfType<GrafcetNodeStep>().FirstOrDefault(e => e.StepIlLadderPou.Id == pouId);
            if (grafcetNodeStep != null)
            {
                return grafcetNodeStep;
            }

            var grafcetTransition = _elements.OfType<GrafcetTransition>().FirstOrDefault(e => e.TransitionPou.Id == pouId);
            if (grafcetTransition != null)
            {
                return grafcetTransition;
            }

            return null;
        }

        public override void SetDeepClean()
        {
            base.SetDeepClean();

            foreach (IGrafcetElement grafcetElement in Elements)
            {
                grafcetElement.SetDeepClean();
            }
        }

        public override bool IsDeepDirty()
        {
            // True when the POU itself is dirty or any element reports deep dirt, which includes
            // that element's own POU.
            return Dirty || _elements.Any(e => e.IsDeepDirty());
        }

        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _elements.Any(e => e.IsLocalDeepDirty());
        }

        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            foreach (IGrafcetElement grafcetElement in Elements)
            {
                grafcetElement.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Steps keep or receive distinct indexes starting at 1, and the first free index is chosen
        /// for each step. For example, if the existing indexes are {2, 3}, the steps are renumbered
        /// 1, 2. Each index is checked against the indexes already assigned in this pass, so no two
        /// steps can get the same number.
        /// </summary>
        public override void InitIndexes()
        {
            // Initialize the pou index of grafcet steps pou
            List<GrafcetNodeStep> grafcetSteps = Elements.OfType<GrafcetNodeStep>().ToList();

            // In effect each step gets the number after the previous step's, so steps end up
            // numbered 1 to n in element order. For example, existing indexes {7, 7, 4} become 1,
            // 2, 3, because at each step the previous step already holds the current index and
            // forces one increment.
            int index = 1;
            foreach (GrafcetNodeStep grafcetStep in grafcetSteps)
            {
                // Only the steps before the current one are searched, so steps are numbered
                // compactly from 1 and a step that already holds its index keeps it.
                while (grafcetSteps.TakeWhile(s => s != grafcetStep).Any(s => s.StepIlLadderPou.PouIndex == index))
                {
                    index += 1;
                }

                grafcetStep.StepIlLadderPou.PouIndex = index;
                // Called after PouIndex is set, so the rungs are updated against the new index.
                grafcetStep.StepIlLadderPou.UpdateRungIndexes();
            }

            // Initialize the rung index of transition pou: the rung of each transition takes the
            // transition's position; a new transition has no rung yet and keeps its position.
            index = 0;
            foreach (GrafcetTransition grafcetTransition in Elements.OfType<GrafcetTransition>())
            {
                // Only the first rung of a transition's POU is indexed.
                RungEntity transitionRung = grafcetTransition.TransitionPou.RungEntities.FirstOrDefault();
                if (transitionRung != null)
                {
                    transitionRung.RungIndex = index;
                }
                index++;
            }
        }

        public override void Load(BaseEntity source)
        {
            // Delegates entirely to the base class.
            base.Load(source);
        }

        public override object Clone()
        {
            // Goes through the copy constructor with no restored id, so the elements are
            // deep-cloned and relinked to each other.
            return new GrafcetPou(this);
        }
        #endregion
    }
}
