using Melnotro.Edp.Classes.Utils;
using Rt_EDMS;

namespace Melnotro.Edp.Classes.DataHelpers
{
    public partial class VaultHelperService
    {
        /// <summary>The latest revision of the item; null when the vault or the item is not found.</summary>
        public IULB_ItemRevision GetLatestItemRevisionByItemGuid(string vaultGuid, string itemGuid)
        {
            var vault = GetVaultByGUID(vaultGuid);
            if (vault == null || !vault.GetEnabled())
            {
                return null;
            }

            using (new ComObjectReleaser(vault))
            {
                var item = vault.ItemByGUID(itemGuid);
                var revisionGuid = item?.GetLatestRevisionGUID();
                return string.IsNullOrEmpty(revisionGuid) ? null : vault.ItemRevisionByGUID(revisionGuid);
            }
        }
    }
}
