using System;

using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
	/// <summary>
	/// ComFunctionBlock inputs flags
	/// </summary>
	[Flags]
	public enum ComFunctionBlockInputs
	{
		/// <summary>
		/// Execute
		/// </summary>
		[StringEnumValue("Execute")]
		EX = 1,
		/// <summary>
		/// Abort
		/// </summary>
		[StringEnumValue("Abort")]
		AB = 64,
		/// <summary>
		/// S
		/// </summary>
		[StringEnumValue("S")]
		SR = 128
	}
}
