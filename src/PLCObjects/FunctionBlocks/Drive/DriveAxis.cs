using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Drive
{
	/// <summary>
	/// Enum values for drive axis
	/// </summary>
	public enum DriveAxis
	{
		/// <summary>
		/// Drive not selected
		/// </summary>
		[StringEnumValue("DriveAxisNone")]
		None = -1,
		/// <summary>
		/// Axis %DRV0
		/// </summary>
		[StringEnumValue("%DRV0")]
		DRV0 = 0,
		/// <summary>
		/// Axis %DRV1
		/// </summary>
		[StringEnumValue("%DRV1")]
		DRV1 = 1,
		/// <summary>
		/// Axis %DRV2
		/// </summary>
		[StringEnumValue("%DRV2")]
		DRV2 = 2,
		/// <summary>
		/// Axis %DRV3
		/// </summary>
		[StringEnumValue("%DRV3")]
		DRV3 = 3,
		/// <summary>
		/// Axis %DRV4
		/// </summary>
		[StringEnumValue("%DRV4")]
		DRV4 = 4,
		/// <summary>
		/// Axis %DRV5
		/// </summary>
		[StringEnumValue("%DRV5")]
		DRV5 = 5,
		/// <summary>
		/// Axis %DRV6
		/// </summary>
		[StringEnumValue("%DRV6")]
		DRV6 = 6,
		/// <summary>
		/// Axis %DRV7
		/// </summary>
		[StringEnumValue("%DRV7")]
		DRV7 = 7,
		/// <summary>
		/// Axis %DRV8
		/// </summary>
		[StringEnumValue("%DRV8")]
		DRV8 = 8,
		/// <summary>
		/// Axis %DRV9
		/// </summary>
		[StringEnumValue("%DRV9")]
		DRV9 = 9,
		/// <summary>
		/// Axis %DRV10
		/// </summary>
		[StringEnumValue("%DRV10")]
		DRV10 = 10,
		/// <summary>
		/// Axis %DRV11
		/// </summary>
		[StringEnumValue("%DRV11")]
		DRV11 = 11,
		/// <summary>
		/// Axis %DRV12
		/// </summary>
		[StringEnumValue("%DRV12")]
		DRV12 = 12,
		/// <summary>
		/// Axis %DRV13
		/// </summary>
		[StringEnumValue("%DRV13")]
		DRV13 = 13,
		/// <summary>
		/// Axis %DRV14
		/// </summary>
		[StringEnumValue("%DRV14")]
		DRV14 = 14,
		/// <summary>
		/// Axis %DRV15
		/// </summary>
		[StringEnumValue("%DRV15")]
		DRV15 = 15,
	}
}
