/*
 * Five memory management actions with implicit values 0 to 4, Backup being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    public enum MemoryActionTypeEnum
    {
        Backup,
        Restore,
        EraseOnController,
        CreateControllerImage,
        ReadImage
    }
}
