/*
 * Helper contract combining IPartSearchService and IDxpHelperCommon. It reads suggested keyword
 * parameters, parameter visibility and a registry path, opens option dialogs, exports component
 * revisions of a vault to a zip file, reports whether items are editable and whether vaults and
 * the portal are connected, acquires a manufacturer part for an item revision, returns the user
 * name, and triggers sign-in, registration and cache reset.
 */
using System.Collections.Generic;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction
{
    public interface IDxpHelper : IPartSearchService, IDxpHelperCommon
    {
        IEnumerable<string> GetSuggestedKeywordParameters();
        bool GetParamIsVisible(string paramName);
        string GetRegistryPath();

        void ShowSearchOptions();
        void ShowNetworkActivityOptions();
        void ExportToZipFileCommand(string vaultGuid, IEnumerable<string> componentRevisionGuids);
        bool IsItemEditable(string vaultGuid, string itemGuid);
        bool IsEnterpriseVaultConnected();
        bool IsContentVaultConnected();
        bool Acquire(string vaultGuid, string itemRevisionGuid, ManufacturerPart selectedPart);
        string GetUserName();
        void EditComponentSupplierLinks();
        bool IsPortalLoggedIn();
        void SignIn();
        void RegisterToA365();
        void LearnMoreAboutA365();
        void ResetCache();
    }
}
