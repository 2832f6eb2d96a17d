/*
 * Kinds of project password with implicit values 0 to 5, ProjectEncryption being the default.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public enum PasswordType
    {
        ProjectEncryption,
        ProjectModification,
        ApplicationUpload,
        ApplicationDownload,
        ReadImage,
        UdfLocked
    }
}
