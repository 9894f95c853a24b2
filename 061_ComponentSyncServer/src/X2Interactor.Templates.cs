using LibraryMigrator.Engine;

namespace ComponentSync.Server
{
    public partial class X2Interactor
    {
        private const string ComponentTemplateContentTypeGuid = "D26647D6-2546-4945-852E-CDE06B7E55AD";

        /// <summary>
        /// Lets the user pick a component template revision in the host's vault browser; null
        /// when cancelled or no browser is available. isAddedToCache tells that the template was
        /// not yet in the server data's template list and has been added to it.
        /// </summary>
        public ComponentTemplateInfo ChooseComponentTemplateFromServer(out bool isAddedToCache)
        {
            isAddedToCache = false;
            var releaseManager = this.GetDesignDataInterface()?.GetState_ReleaseManager();
            if (releaseManager == null)
            {
                return null;
            }

            var vaultGuid = this.DxpServerManager.GetEnterpriseVault().GetVaultGUID();
            var itemGuid = string.Empty;
            var revisionGuid = string.Empty;
            if (!releaseManager.ChooseRevision(ref vaultGuid, ref itemGuid, ref revisionGuid, ComponentTemplateContentTypeGuid))
            {
                return null;
            }

            return this.serviceLocator.ServerDataProvider.GetComponentTemplateInfoByRevisionGuid(revisionGuid, out isAddedToCache);
        }
    }
}
