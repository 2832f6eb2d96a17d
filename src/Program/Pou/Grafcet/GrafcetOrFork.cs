/*
 * OR fork: the same one-in, many-out shape as the AND fork, typed OrFork; Clone shares From and
 * the To element references.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism;

// ReSharper disable once CheckNamespace
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
	[System.Serializable]
	public class GrafcetOrFork : GrafcetMultipleOutputsElement
	{
		public override GrafcetElementType ElementType
		{
			get
			{
				return GrafcetElementType.OrFork;
			}
		}

		#region Methods

		public override object Clone()
		{
			var lRes = new GrafcetOrFork { From = _from };
			lRes.To.AddRange(_to);
			return lRes;
		}

        #endregion
    }
}
