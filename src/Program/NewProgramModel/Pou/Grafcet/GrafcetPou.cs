using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Grafcet Program Organization Unit
    /// </summary>
    [Serializable]
    public class GrafcetPou : ProgramOrganizationUnits
    {
        private ObservableCollection<IGrafcetElement> _elements;
        /// <summary>
        /// Store old and new id of Grafcet elements after cloning
        /// </summary>
        /// <example>
        /// The key is the old id and the value the new.
        /// </example>
        private Dictionary<Guid, Guid> _dictOldIdNewId;

        /// <summary>
        /// Gets or sets the Grafcet elements.
        /// </summary>
        /// <value>
        /// The Grafcet elements.
        /// </value>
        public ObservableCollection<IGrafcetElement> Elements
        {
            get
            {
                return _elements;
            }

            set
            {
                if (_elements != value)
                {
                    // Unsubscribing from the old collection first stops it from marking this POU
                    // dirty after it is replaced.
                    ElementsUnSubscribe();
                    _elements = value;
                    ElementsSubscribe();
                    RaisePropertyChanged("Elements", true, true);
                }
            }
        }

        /// <summary>
        /// Store old and new id of Grafcet elements after cloning
        /// </summary>
        /// <example>
        /// The key is the old id and the value the new.
        /// </example>
        public Dictionary<Guid, Guid> DictOldIdNewId
        {
            get
            {
                return _dictOldIdNewId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetPou"/> class.
        /// </summary>
        public GrafcetPou()
        {
            _elements = new ObservableCollection<IGrafcetElement>();
            _dictOldIdNewId = new Dictionary<Guid, Guid>();
            ElementsSubscribe();
            LanguageType = LanguageType.Grafcet;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetPou"/> class.
        /// </summary>
        /// <param name="grafcetPou">The grafcet pou.</param>
        /// <param name="idRestored"> </param>
        public GrafcetPou(GrafcetPou grafcetPou , Guid? idRestored)
            : base(grafcetPou, idRestored)
        {
            _elements = new ObservableCollection<IGrafcetElement>();
            ElementsSubscribe();
            _dictOldIdNewId = new Dictionary<Guid, Guid>();
            // Without a restored id every element is cloned and its old and new ids recorded; with
            // one, the source elements themselves are shared and the map stays empty, so no
            // relinking happens.
            foreach (IGrafcetElement grafcetElement in grafcetPou.Elements)
            {
                IGrafcetElement newGrafcetElement;
                if (!idRestored.HasValue)
                {
                    newGrafcetElement = grafcetElement.Clone() as IGrafcetElement;
                    _elements.Add(newGrafcetElement);
                    _dictOldIdNewId.Add(grafcetElement.Id, newGrafcetElement.Id);
                }
                else
                {
                    _elements.Add(grafcetElement);
                }
            }
            // Must run after all elements are added, since each link is looked up among the new
            // elements by its mapped id.
            ReplaceElements(_dictOldIdNewId);
            LanguageType = LanguageType.Grafcet;
        }

        /// <summary>
        /// Replace some element with the one with the same id (in a new list)  
        /// </summary>
        /// <param name="dictOldIdNewId"></param>
        private void ReplaceElements(Dictionary<Guid, Guid> dictOldIdNewId)
        {
            // An empty map means the elements were shared rather than cloned, so their links are
            // already correct.
            if (!dictOldIdNewId.Any())
            {
                return;
            }

            foreach (IGrafcetElement orgGrafcetElement in _elements)
            {
                // From & To
                var singleIsingleO = orgGrafcetElement as GrafcetSingleInputOutputElement;
                if (singleIsingleO != null)
                {
                    if (singleIsingleO.From != null)
                    {
                        // The indexer throws KeyNotFoundException if a link points outside this
                        // POU, and First throws if no element carries the mapped id.
                        singleIsingleO.From = _elements.First(e => e.Id == dictOldIdNewId[singleIsingleO.From.Id]);
                    }
                    if (singleIsingleO.To != null)
                    {
                        singleIsingleO.To = _elements.First(e => e.Id == dictOldIdNewId[singleIsingleO.To.Id]);
                    }
                }

                // From & To collection
                var singleIMultipleO = orgGrafcetElement as GrafcetMultipleOutputsElement;
                if (singleIMultipleO != null)
                {
                    if (singleIMultipleO.From != null)
                    {
                        singleIMultipleO.From = _elements.First(e => e.Id == dictOldIdNewId[singleIMultipleO.From.Id]);
                    }
                    // Ids are captured before clearing because the collection is rebuilt in place;
                    // order of the successors is kept.
                    List<Guid> toIds = singleIMultipleO.To.Select(e => e.Id).ToList();
                    singleIMultipleO.To.Clear();
                    foreach (Guid oldId in toIds)
                    {
                        singleIMultipleO.To.Add(_elements.First(e => e.Id == dictOldIdNewId[oldId]));
                    }
                }

                // From & To collection
                var multipleISingleO = orgGrafcetElement as GrafcetMultipleInputsElement;
                if (multipleISingleO != null)
                {
                    // Predecessor ids are captured before clearing so the list can be rebuilt in
                    // the same order with the cloned elements.
                    List<Guid> fromIds = multipleISingleO.From.Select(e => e.Id).ToList();
                    multipleISingleO.From.Clear();
                    foreach (Guid oldId in fromIds)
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

        /// <summary>
        /// Removes a notification for the elements.
        /// </summary>
        private void ElementsUnSubscribe()
        {
            if (_elements != null)
            {
                _elements.CollectionChanged -= ElementsOnCollectionChanged;
            }
        }

        /// <summary>
        /// Manages a notification for the elements.
        /// </summary>
        private void ElementsSubscribe()
        {
            if (_elements != null)
            {
                _elements.CollectionChanged += ElementsOnCollectionChanged;
            }
        }

        /// <summary>
        /// Marks the POU as dirty when the elements change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void ElementsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, move or reset of the elements marks the POU as modified.
            ForceDirty();
        }

        /// <summary>
        /// Return list of element of type T if any otherwise an empty list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public IEnumerable<T> GetElementsOfType<T>() where T : IGrafcetElement
        {
            return _elements.OfType<T>();
        }

        /// <summary>
        /// Gets the Grafcet element establishing the parentship with the given POU id. 
        /// </summary>
        /// <param name="pouId">The id of the POU for which we need to find the parent grafcet element.</param>
        /// <returns>The Grafcet element establishing the parentship with the given POU id. </returns>
        public IGrafcetElement GetParentGrafcetElementByPouId(Guid pouId)
        {
            // Steps are searched before transitions; null is returned when the id belongs to
            // neither.
            var nodeStep = _elements.OfType<GrafcetNodeStep>().FirstOrDefault(e => e.StepIlLadderPou.Id == pouId);
            if (nodeStep != null)
            {
                return nodeStep;
            }
            var transition = _elements.OfType<GrafcetTransition>().FirstOrDefault(e => e.TransitionPou.Id == pouId);
            if (transition != null)
            {
                return transition;
            }
            return null;
        }

        /// <summary>
        /// Sets the object and all its children elements to unmodified.
        /// </summary>
        public override void SetDeepClean()
        {
            base.SetDeepClean();
            foreach (IGrafcetElement grafcetElement in Elements)
            {
                grafcetElement.SetDeepClean();
            }
        }

        /// <summary>
        /// Indicates whether the object or any of its children elements is modified.
        /// </summary>
        /// <returns>true if the object or any children elements are dirty, else false.</returns>
        public override bool IsDeepDirty()
        {
            return Dirty || _elements.Any(e => e.IsDeepDirty());
        }

        /// <summary>
        /// Indicates whether the object or any of its children elements is modified.
        /// </summary>
        /// <returns>true if the object or any children elements are dirty, else false.</returns>
        public override bool IsLocalDeepDirty()
        {
            return LocalDirty || _elements.Any(e => e.IsLocalDeepDirty());
        }

        /// <summary>
        /// Sets the object and all its children elements to unmodified.
        /// </summary>
        public override void SetLocalDeepClean()
        {
            base.SetLocalDeepClean();
            foreach (IGrafcetElement grafcetElement in Elements)
            {
                grafcetElement.SetLocalDeepClean();
            }
        }

        /// <summary>
        /// Initialize indexes for step.
        /// </summary>
        public override void InitIndexes()
        {
            List<GrafcetNodeStep> grafcetNodeSteps = Elements.OfType<GrafcetNodeStep>().ToList();
            // Not ordered case (after copy paste or undo/ redo)
            var index = 1;
            foreach (GrafcetNodeStep grafcetNodeStep in grafcetNodeSteps)
            {
                // Takes the smallest index not already given to an earlier step, so steps are
                // numbered compactly from 1. Example: with steps holding 1, 1 and 3, the
                // loop assigns 1, then 2, then 3.
                while (grafcetNodeSteps.TakeWhile(s => s != grafcetNodeStep).Any(s => s.StepIlLadderPou.PouIndex == index))
                {
                    index++;
                }
                grafcetNodeStep.StepIlLadderPou.PouIndex = index;
                // Rung indexes follow the step index, so they are refreshed right after it
                // changes.
                grafcetNodeStep.StepIlLadderPou.UpdateRungIndexes();
            }
            index = 0;
            foreach (GrafcetTransition grafcetTransition in Elements.OfType<GrafcetTransition>())
            {
                // Transitions are numbered from 0 in collection order; each TransitionPou must
                // have at least one rung or First throws.
                grafcetTransition.TransitionPou.RungEntities.First().RungIndex = index++;
            }
        }

        /// <summary>
        /// Load an existing grafcet pou.
        /// </summary>
        /// <param name="source">The source.</param>
        public override void Load(BaseEntity source)
        {
            base.Load(source);
        }

        /// <summary>
        /// Performs a clone of the object.
        /// </summary>
        /// <returns>
        /// a new object which is a clone of this instance.
        /// </returns>
        public override object Clone()
        {
            return new GrafcetPou(this, null);
        }
    }
}
