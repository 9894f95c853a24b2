/*
 * Shared base for the vault import and export classes. It holds the DXP module and offers helpers
 * to reach its client, the default vault, a vault by Guid, the EDesignData server module and the
 * FolderReleaser module. It also turns a failed asynchronous EDMS result into an exception.
 */
using Melnotro.FolderTree;
using Melnotro.LayerStackManager.Services;
using Rt_EDesignData;

namespace Melnotro.LayerStackManager.Module.VaultIntegration
{
    internal class VaultIOBase
    {
        /// <summary>
        /// Parameter names kept for the vault import and export classes that derive from this base.
        /// </summary>
        protected const string ParamNameVaultGUID = "VaultGUID";
        protected const string ParamNameItemGUID = "ItemGUID";
        protected const string ParamNameRevisionGUID = "RevisionGUID";
        protected const string ParamNameFolderGUID = "FolderGUID";
        protected const string ParamNameSimpleMode = "SimpleUploadMode";
        protected const string ParamNameHideMode = "HideMode";
        protected const string FolderReleaserModuleName = "FolderReleaser";
        protected const string DefaultStackupFileName = "Stackup";

        public VaultIOBase(LayerStackManagerDxpModule dxpModule)
        {
            this.DxpModule = dxpModule;
        }

        protected LayerStackManagerDxpModule DxpModule { get; }
        protected RT_ClientServerInterface.IClient DxpClient => this.DxpModule.Client;

        /// <summary>
        /// Reads the async result and throws with the given message when there is no result or it
        /// reports failure. The first error text, if any, is appended, giving for example "Upload
        /// failed (reason)".
        /// </summary>
        protected void ThrowOnError(Rt_EDMS.IEDM_AsyncBasicResult asyncResult, string message)
        {
            var results = asyncResult.GetResult();
            if (results == null)
                throw new System.Exception(message);
            if (results.GetSuccess()) return;

            string resultMessage = results.GetFirstErrorMessage();
            if (!string.IsNullOrEmpty(resultMessage))
            {
                message = message + " (" + resultMessage + ")";
            }
            throw new System.Exception(message);
        }

        protected Rt_EDMS.IEDMS_Vault GetDefaultVault()
        {
            return this.DxpModule.DefaultVault;
        }

        protected Rt_EDMS.IEDMS_Vault GetVaultByGuid(string vaultGuid)
        {
            // Returns null when no vault manager is available, as well as when no installed vault
            // has this Guid.
            return EDP.Utils.GetVaultManager()?.GetInstalledVaultByGUID(vaultGuid);
        }

        protected IEDesignDataInterface GetEDesignDataInterface()
        {
            // Null when there is no client or the module is not an IEDesignDataInterface.
            return this.DxpClient?.GetServerModuleByName("EDesignData") as IEDesignDataInterface;
        }

        protected IFolderReleaser GetFolderReleaser()
        {
            // If the module is not loaded yet, the server is started and the lookup is tried once
            // more. The as-cast still yields null when it stays missing or is of another type.
            var folderReleaser = this.DxpClient.GetServerModuleByName(FolderReleaserModuleName);
            if (folderReleaser == null)
            {
                this.DxpClient.StartServer(FolderReleaserModuleName);
                folderReleaser = this.DxpClient.GetServerModuleByName(FolderReleaserModuleName);
            }
            return folderReleaser as IFolderReleaser;
        }
    }
}
