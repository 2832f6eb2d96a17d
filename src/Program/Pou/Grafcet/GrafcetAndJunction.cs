/*
 * AND junction with several incoming elements in From and one outgoing in To; Clone sets the same
 * To and adds the same From references, sharing the linked elements.
 */
using Microsoft.Practices.Prism;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	[System.Serializable]
	public class GrafcetAndJunction : GrafcetMultipleInputsElement
	{
		public override GrafcetElementType ElementType
		{
			get
			{
				return GrafcetElementType.AndJunction;
			}
		}

		#region Methods

		public override object Clone()
		{
			var lRes = new GrafcetAndJunction { To = _to };
			lRes.From.AddRange(_from);
			return lRes;
		}

        #endregion
    }
}
