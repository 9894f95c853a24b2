using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Classes.Vault;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Rt_EDMS;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    /// <summary>
    /// What the part search asks of the host: its preferences pages, the vaults and portal it is
    /// connected to, and host commands on parts.
    /// </summary>
    internal class DxpHelper : IDxpHelper
    {
        private const string ContentVaultGuid = "B7D15EC3-160A-466F-A46C-7801FE6295A7";
        private IList<string> suggestedKeywordParameters;

        public bool IsServiceAvailable() => DXP.GlobalVars.Client != null;

        /// <summary>
        /// The parameters a component search text is taken from (the host's supplier
        /// preferences), read once until ResetCache.
        /// </summary>
        public IEnumerable<string> GetSuggestedKeywordParameters()
        {
            if (suggestedKeywordParameters == null)
            {
                var result = new List<string>();
                try
                {
                    var supplierManager = EDP.Utils.GetSupplierManager();
                    for (var i = 0; i < (supplierManager?.GetSuggestedKeywordParameterCount() ?? 0); i++)
                    {
                        result.Add(supplierManager.GetSuggestedKeywordParameter(i));
                    }
                }
                catch (DllNotFoundException)
                {
                }
                suggestedKeywordParameters = result;
            }
            return suggestedKeywordParameters;
        }

        /// <summary>
        /// A supplier parameter added to a component is visible unless the part search options
        /// hide it.
        /// </summary>
        public bool GetParamIsVisible(string paramName)
        {
            return DXP.Utils.ServerOptionsReader(PluginServerModule.ServerModuleName)?.ReadBoolean("ParameterVisibility", paramName, true) ?? true;
        }

        public string GetRegistryPath() => @"Software\Melnotro\" + PluginServerModule.ServerModuleName;

        public void ShowSearchOptions() => ShowPreferences("Server=" + PluginServerModule.ServerModuleName + "|PageName=PartSearch");

        public void ShowNetworkActivityOptions() => ShowPreferences("Server=Client|PageName=NetworkActivity");

        public void ExportToZipFileCommand(string vaultGuid, IEnumerable<string> componentRevisionGuids)
        {
            DXP.Utils.MessageRouterSendCommandToModule("IntegratedLibrary:ExportToZip",
                "VaultGUID=" + vaultGuid + "|RevisionGUIDs=" + string.Join(Environment.NewLine, componentRevisionGuids), DXP.GlobalVars.Client?.GetCurrentView());
        }

        /// <summary>
        /// The user may change the item only in a connected vault where the item allows it.
        /// </summary>
        public bool IsItemEditable(string vaultGuid, string itemGuid)
        {
            if (string.IsNullOrEmpty(vaultGuid) || !VaultUtils.TryGetVaultByGuid(vaultGuid, out IEDMS_Vault vault, out string _))
            {
                return false;
            }

            var item = vault.ItemByGUID(itemGuid);
            return item != null && item.GetCanUpdate();
        }

        public bool IsEnterpriseVaultConnected() => SupplyChainEntry.Instance?.VaultHelper?.IsVaultEnabled(GetEnterpriseVaultGuid()) ?? false;

        public bool IsContentVaultConnected() => DxpWrapper.CheckVaultAvailability(ContentVaultGuid);

        /// <summary>
        /// Brings a content vault revision into the enterprise vault, with the part it was chosen
        /// for.
        /// </summary>
        public bool Acquire(string vaultGuid, string itemRevisionGuid, ManufacturerPart selectedPart)
        {
            if (!IsEnterpriseVaultConnected())
            {
                return false;
            }

            DXP.Utils.MessageRouterSendCommandToModule("IntegratedLibrary:AcquireComponent",
                "VaultGUID=" + vaultGuid + "|RevisionGUID=" + itemRevisionGuid + "|Manufacturer=" + selectedPart?.Manufacturer + "|PartNumber=" + selectedPart?.PartNumber,
                DXP.GlobalVars.Client?.GetCurrentView());
            return true;
        }

        public string GetUserName() => DXP.GlobalVars.Portal?.UserName();

        public void EditComponentSupplierLinks()
        {
            DXP.Utils.MessageRouterSendCommandToModule("SCH:EditSupplierLinks", string.Empty, DXP.GlobalVars.Client?.GetCurrentView());
        }

        public bool IsPortalLoggedIn() => DXP.GlobalVars.Portal?.LoggedIn() ?? false;

        public void SignIn() => ShowPreferences("Server=Client|PageName=MelnotroPortal");

        public void RegisterToA365() => DXP.Utils.OpenA365Register();

        public void LearnMoreAboutA365() => DXP.Utils.OpenA365LearnMorePage("part-search", "part-search");

        public void ResetCache()
        {
            suggestedKeywordParameters = null;
        }

        private static string GetEnterpriseVaultGuid()
        {
            try
            {
                return EDP.Utils.GetDXPServerManager()?.GetEnterpriseVault()?.GetVaultGUID();
            }
            catch (DllNotFoundException)
            {
                return null;
            }
        }

        private static void ShowPreferences(string page)
        {
            DXP.Utils.MessageRouterPostCommandToModule("Client:SetupPreferences", ref page, DXP.GlobalVars.Client?.GetCurrentView());
        }
    }
}
