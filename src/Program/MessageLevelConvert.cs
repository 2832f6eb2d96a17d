/*
 * Maps MessageLevel values to protection states: Error means the project protection is invalid,
 * ErrorFromCompiler the application protection, and IsInError is true for either.
 * WarningFromCompiler only marks the application protection incomplete, which IsInError does not
 * count.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
	public static class MessageLevelConvert
	{
		public static bool IsInError(this MessageLevel level)
		{
			return level.IsProjectProtectionInvalid() || level.IsApplicationProtectionInvalid();
		}

		public static bool IsProjectProtectionInvalid(this MessageLevel level)
		{
			return level == MessageLevel.Error;
		}

		public static bool IsApplicationProtectionInvalid(this MessageLevel level)
		{
			return level == MessageLevel.ErrorFromCompiler;
		}

		public static bool IsApplicationProtectionIncomplete(this MessageLevel level)
		{
			return level == MessageLevel.WarningFromCompiler;
		}
	}
}
