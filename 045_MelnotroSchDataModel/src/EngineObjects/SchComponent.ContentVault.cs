using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public partial class SchComponent
    {
        /// <summary>
        /// Parts placed from a content vault are replaced the way enterprise vault parts are:
        /// through the component search, starting from the part's vault, item and revision. The
        /// footprint of the chosen part is not reported for content vault parts.
        /// </summary>
        private TReplaceComponentResult ChooseFromContentVault(string srcVaultGUID, string srcItemGUID, string srcRevisionGUID)
        {
            return ChooseFromEnterpriseVault(srcVaultGUID, srcItemGUID, srcRevisionGUID, out _);
        }
    }
}
