using System.Linq;
using Rt_EDMS;
using GlobalVars = DXP.GlobalVars;

namespace Melnotro.TemplateManager
{
    /// <summary>Actions on a server template revision, called by the templates page.</summary>
    public partial class TemplateManager
    {
        /// <summary>Opens the revision in its editor, or a clone of it.</summary>
        internal void EditServerTemplate(string revisionGuid, bool cloneData)
        {
            var vault = Common.Utils.GetLoggedinVault();
            var designData = GlobalVars.EDesignData;
            var revision = vault == null || string.IsNullOrEmpty(revisionGuid) ? null : vault.ItemRevisionByGUID(revisionGuid);
            if (revision == null || designData == null || !this.AskToClosePreferencesFormToOpenEditor())
            {
                return;
            }

            var item = vault.ItemByGUID(revision.GetItemGUID());
            var folder = vault.FolderByGUID(revision.GetFolderGUID());
            this.ClosePreferencesForm();
            this.OpenRevisionForEditing(designData, vault, folder, item, revision, cloneData);
        }

        /// <summary>Fetches the revision's files into the local vault file cache.</summary>
        internal void DownloadServerTemplate(string revisionGuid)
        {
            var vault = Common.Utils.GetLoggedinVault();
            var fileCache = EDP.Utils.GetEDMS_VaultFileCache();
            if (vault == null || fileCache == null || string.IsNullOrEmpty(revisionGuid))
            {
                return;
            }

            fileCache.GetCachedFilesForItemRevision(vault, revisionGuid, new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]), null, null);
        }

        /// <summary>
        /// The lifecycle state is changed in the vault explorer, which this shows at the revision;
        /// nothing has changed yet when this returns, so false (no reload).
        /// </summary>
        internal bool ChangeStateServerTemplate(string revisionGuid)
        {
            var vault = Common.Utils.GetLoggedinVault();
            var revision = vault == null || string.IsNullOrEmpty(revisionGuid) ? null : vault.ItemRevisionByGUID(revisionGuid);
            if (revision == null)
            {
                return false;
            }

            GlobalVars.EDesignData?.GetState_ReleaseManager()?.ShowInVaultExplorer(vault.GetVaultGUID(), string.Empty, revision.GetItemGUID(), revisionGuid);
            return false;
        }

        /// <summary>Shows the item in the vault explorer, where its properties are edited; false (no reload).</summary>
        internal bool EditPropertiesServerTemplate(string itemGuid)
        {
            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null || string.IsNullOrEmpty(itemGuid))
            {
                return false;
            }

            GlobalVars.EDesignData?.GetState_ReleaseManager()?.ShowInVaultExplorer(vault.GetVaultGUID(), string.Empty, itemGuid, string.Empty);
            return false;
        }
    }
}
