/*
 * AND fork with one incoming element in From and several outgoing ones in To; Clone copies From
 * and adds the same To references, so linked elements are shared rather than cloned.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	[System.Serializable]
	public class GrafcetAndFork : GrafcetMultipleOutputsElement
	{		
		public override GrafcetElementType ElementType
		{
			get
			{
				return GrafcetElementType.AndFork;
			}
		}

		#region Methods
		public override object Clone()
		{
			var lRes = new GrafcetAndFork { From = _from };            
            lRes.To.AddRange(_to);
			return lRes;
		}
		#endregion
	}
}
