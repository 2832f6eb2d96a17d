/*
 * Company information has no child entities, so each deep dirty-state member forwards directly to
 * this object's own dirty flag or clean call.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public partial class CompanyInformations
    {
        public override void SetDeepClean()
        {
            this.SetClean();
        }

        public override bool IsDeepDirty()
        {
            return this.Dirty;
        }

        public override bool IsLocalDeepDirty()
        {
            return this.LocalDirty;
        }

        public override void SetLocalDeepClean()
        {
            this.SetLocalClean();
        }
    }
}
