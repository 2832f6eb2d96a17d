/*
 * Shared integer constants for serial line function words. Because they are compile-time consts,
 * their values are copied into calling code at build time.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public static class Constants
    {
        #region SERIAL_LINE
        public const int NbUserFunctionWordForUSFB32 = 4;
        public const int NbUserFunctionWordForUSFB8 = 1;
        public const int NbBitsInFunctionWord = 8;
        #endregion
    }
}
