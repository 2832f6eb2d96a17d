/*
 * OR junction: many-in, one-out like the AND junction but typed OrJunction; Clone shares To and
 * the From element references.
 */
using Microsoft.Practices.Prism;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	[System.Serializable]
	public class GrafcetOrJunction : GrafcetMultipleInputsElement
	{
		public override GrafcetElementType ElementType
		{
			get
			{
				return GrafcetElementType.OrJunction;
			}
		}

		#region Methods

		public override object Clone()
		{
			var lRes = new GrafcetOrJunction {To = _to};
			lRes.From.AddRange(_from);
			return lRes;
		}
		#endregion
	}
}
