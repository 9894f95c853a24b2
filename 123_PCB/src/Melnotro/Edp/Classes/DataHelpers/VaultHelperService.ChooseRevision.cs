using Melnotro.Edp.Classes.Utils;

namespace Melnotro.Edp.Classes.DataHelpers
{
    public partial class VaultHelperService
    {
        /// <summary>
        /// Lets the user pick a revision of the given content type through the host's release
        /// manager, as ShowInVaultExplorer does; false when the host has no design data server or
        /// the user cancels.
        /// </summary>
        public bool ChooseRevision(ref string vaultGuid, ref string itemGuid, ref string revisionGuid, string contentTypeGuid)
        {
            var designDataServer = GetDesignDataServer();
            if (designDataServer == null)
            {
                return false;
            }

            using (new ComObjectReleaser(designDataServer))
            {
                var releaseManager = designDataServer.GetState_ReleaseManager();
                if (releaseManager == null)
                {
                    return false;
                }

                using (new ComObjectReleaser(releaseManager))
                {
                    return releaseManager.ChooseRevision(ref vaultGuid, ref itemGuid, ref revisionGuid, contentTypeGuid);
                }
            }
        }
    }
}
