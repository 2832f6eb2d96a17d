namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A cell has no links: From and To always read null, and assignments are ignored.
    /// </summary>
    public class GrafcetCell : GrafcetElementBase<IGrafcetElement, IGrafcetElement>
    {

        public override GrafcetElementType ElementType
        {
            get
            {
                return GrafcetElementType.Cell;
            }
        }

        public override IGrafcetElement From
        {
            get
            {
                return null;
            }

            set
            {
                // We don't want to have a From in a Cell
            }
        }

        public override IGrafcetElement To
        {
            get
            {
                return null;
            }

            set
            {
                // We don't want to have a To in a Cell
            }
        }

        public GrafcetCell()
            : base()
        {
        }
    }
}
