/*
 * Models Grafcet elements that gather several incoming elements into one outgoing element, with
 * and/or junctions built on it, plus the or-fork, which uses the multiple-outputs base. From is a
 * readonly collection made in the constructor, and To is a single link that notifies when it
 * changes. Each Clone builds the same kind of element linked to the same neighbor objects, and
 * GrafcetPou remaps those links to the cloned elements through its old-to-new id map.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Grafcet multiple inputs element
    /// </summary>
    [Serializable]
    public abstract class GrafcetMultipleInputsElement : GrafcetElementBase<ObservableCollection<IGrafcetElement>, IGrafcetElement>, IGrafcetMultipleInputsElement
    {
        protected readonly ObservableCollection<IGrafcetElement> _from;
        protected IGrafcetElement _to;
        
        public override ObservableCollection<IGrafcetElement> From
        {
            get
            {
                return _from;
            }

            set
            {
                // From cannot be replaced, and setting it always throws, so links are added to or
                // cleared from the existing collection.
                throw new NotSupportedException();
            }
        }

        public override IGrafcetElement To
        {
            get
            {
                return _to;
            }

            set
            {
                // This is a reference comparison, so assigning the element already held raises no
                // change notification.
                if (value != _to)
                {
                    _to = value;
                    OnPropertyChanged("To", true);
                }
            }
        }

        protected GrafcetMultipleInputsElement()
        {
            _from = new ObservableCollection<IGrafcetElement>();
        }
    }

    [Serializable]
    public class GrafcetAndJunction : GrafcetMultipleInputsElement
    {
        public override GrafcetElementType ElementType
        {
            get
            {
                return GrafcetElementType.AndJunction;
            }
        }

        public override object Clone()
        {
            var result = new GrafcetAndJunction
                {
                    To = _to
                };

            // Adds the original's input elements themselves, not copies; an empty From gives an
            // empty list.
            result.From.AddRange(_from);

            return result;
        }
    }

    /// <summary>
    /// Despite sitting among the junctions, this derives from the multiple-outputs base: one From
    /// and many To.
    /// </summary>
    [Serializable]
    public class GrafcetOrFork : GrafcetMultipleOutputsElement
    {
        public override GrafcetElementType ElementType
        {
            get
            {
                return GrafcetElementType.OrFork;
            }
        }

        public override object Clone()
        {
            var result = new GrafcetOrFork
                {
                    From = _from
                };

            result.To.AddRange(_to);

            return result;
        }
    }

    [Serializable]
    public class GrafcetOrJunction : GrafcetMultipleInputsElement
    {
        public override GrafcetElementType ElementType
        {
            get
            {
                return GrafcetElementType.OrJunction;
            }
        }

        public override object Clone()
        {
            var result = new GrafcetOrJunction
                {
                    To = _to
                };

            // As with the and-junction, the inputs are shared references until
            // GrafcetPou.ReplaceElements swaps them for the cloned elements.
            result.From.AddRange(_from);

            return result;
        }
    }
}
