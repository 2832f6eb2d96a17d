/*
 * Models a Grafcet element with one incoming element and any number of outgoing ones, plus the
 * and-fork built on it. From can be reassigned and raises a change notification, while To is one
 * collection created in the constructor, so callers edit its contents instead of assigning it.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    [Serializable]
    public abstract class GrafcetMultipleOutputsElement : GrafcetElementBase<IGrafcetElement, ObservableCollection<IGrafcetElement>>, IGrafcetMultipleOutputsElement
    {
        protected IGrafcetElement _from;
        protected readonly ObservableCollection<IGrafcetElement> _to;

        public override IGrafcetElement From
        {
            get
            {
                return _from;
            }

            set
            {
                if (value != _from)
                {
                    _from = value;
                    OnPropertyChanged("From", true);
                }
            }
        }

        public override ObservableCollection<IGrafcetElement> To
        {
            get
            {
                return _to;
            }

            set
            {
                // Assigning To always throws; links are added to the existing collection instead,
                // as Clone and GrafcetPou.ReplaceElements do.
                throw new NotSupportedException();
            }
        }

        protected GrafcetMultipleOutputsElement()
        {
            _to = new ObservableCollection<IGrafcetElement>();
        }
    }

    [Serializable]
    public class GrafcetAndFork : GrafcetMultipleOutputsElement
    {
        public override GrafcetElementType ElementType
        {
            get
            {
                return GrafcetElementType.AndFork;
            }
        }

        /// <summary>
        /// The clone points at the same From and To element objects as this fork, not at copies;
        /// GrafcetPou's copy constructor then remaps them to the cloned elements by id.
        /// </summary>
        public override object Clone()
        {
            var result = new GrafcetAndFork
                {
                    From = _from
                };

            result.To.AddRange(_to);

            return result;
        }
    }
}
