/*
 * Controller-information selector codes, numbered by position from CONTROLLER_NAME_ID = 0 through
 * CARTRIDGE_STATUS = 9.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum GetControllerInfoParameters
    {
        CONTROLLER_NAME_ID = 0,
        FW_VERSION_ID,
        CONTROLLER_STATE_ID,
        LAST_MAST_CYCLE_ID,
        MIN_MAST_CYCLE_ID,
        MAX_MAST_CYCLE_ID,
        APPLI_STATUS,
        BCKUP_APPLI_STATUS,
        TM3_CONF_STATUS,
        CARTRIDGE_STATUS
    }
}
