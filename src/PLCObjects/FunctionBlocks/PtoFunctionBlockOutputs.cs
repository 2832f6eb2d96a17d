/*
 * Pulse-train output flags: 17 single bits from Status = 0x0001 to Bak = 0x10000, so any set of
 * outputs combines by OR into one int, e.g. Done | Error = 0x0104. Each carries a StringEnumValue
 * text equal to its name.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

	[System.Flags]
	public enum PtoFunctionBlockOutputs
	{
		[StringEnumValue("Status")]
		Status	= 0x0001,

		[StringEnumValue("DriveEnable")]
		DriveEnable = 0x0002,

		[StringEnumValue("Done")]
		Done	= 0x0004,

		[StringEnumValue("InVel")]
		InVel	= 0x0008,

		[StringEnumValue("Busy")]
		Busy	= 0x0010,

		[StringEnumValue("Active")]
		Active	= 0x0020,

		[StringEnumValue("CmdAborted")]
		CmdAborted = 0x0040,

		[StringEnumValue("Valid")]
		Valid	= 0x0080,

		[StringEnumValue("Error")]
		Error	= 0x0100,

		[StringEnumValue("IsHomed")]
		IsHomed	= 0x0200,

		[StringEnumValue("AxisWarning")]
		AxisWarning = 0x0400,

		[StringEnumValue("QueueFull")]
		QueueFull = 0x0800,

		[StringEnumValue("ConstantVel")]
		ConstantVel = 0x1000,

		[StringEnumValue("Accelerating")]
		Accelerating = 0x2000,

		[StringEnumValue("Decelerating")]
		Decelerating = 0x4000,

		[StringEnumValue("Ended")]
		Ended	= 0x8000,

		/// <summary>
		/// Bak is bit 16, the first value beyond 16 bits, so a combination stored in a ushort would
		/// lose it.
		/// </summary>
		[StringEnumValue("Bak")]
		Bak		= 0x10000,
	}
}
