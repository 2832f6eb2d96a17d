// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	/// <summary>
	/// A cell links nothing: From and To always read null and assignments are ignored.
	/// </summary>
	public class GrafcetCell : GrafcetElementBase<IGrafcetElement, IGrafcetElement>
	{

		#region Properties

		public override GrafcetElementType ElementType
		{
			get
			{
				return GrafcetElementType.Cell;
			}
		}

		public override IGrafcetElement From
		{
			get { return null; }
			set { }
		}

		public override IGrafcetElement To 
		{
			get { return null; }
			set { }
	    }
        #endregion

		#region Methods

		/// <summary>
		/// A cell links nothing, so its clone is a new cell.
		/// </summary>
		public override object Clone()
		{
			return new GrafcetCell();
		}
		#endregion
    }
}
