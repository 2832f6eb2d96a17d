/*
 * Base for Grafcet elements linked to exactly one previous and one next element, such as steps and
 * transitions. Each setter stores the new reference and raises a change notification only when it
 * differs from the current one. Either link may be null, and GrafcetPou.ReplaceElements skips null
 * links when remapping cloned elements.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Grafcet single input and single output element
    /// </summary>
    [Serializable]
    public abstract class GrafcetSingleInputOutputElement : GrafcetElementBase<IGrafcetElement, IGrafcetElement>, IGrafcetSingleInputElement, IGrafcetSingleOutputElement
    {
        protected IGrafcetElement _from;
        protected IGrafcetElement _to;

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

        public override IGrafcetElement To
        {
            get
            {
                return _to;
            }

            set
            {
                if (value != _to)
                {
                    _to = value;
                    OnPropertyChanged("To", true);
                }
            }
        }
    }
}
