using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.Utils;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.Common.Interfaces;
using Melnotro.TemplateManager.DataInfo;
using Rt_EDMS;
using RT_Workspace;
using Utils = Melnotro.TemplateManager.Common.Utils;

namespace Melnotro.TemplateManager.Common
{
    public static partial class Utils
    {
        /// <summary>The folder that already holds items of the content type, if the vault has any.</summary>
        private static IULB_Folder GetTemplateFolderByContentType(IEDMS_Vault vault, string contentTypeGuid)
        {
            var result = vault.SearchItems(string.Empty, string.Empty, contentTypeGuid, string.Empty, string.Empty, string.Empty, 1,
                new TEDMS_GetOptions(), new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]), null, null);
            if (result == null || !result.GetOutput().GetSuccess())
            {
                return null;
            }

            var item = result.GetItems()?.GetEnumerable<IULB_Item>().FirstOrDefault();
            return item == null ? null : vault.FolderByGUID(item.GetFolderGUID());
        }
    }
}

namespace Melnotro.TemplateManager.DataProviders
{
    public abstract partial class DataProviderBase
    {
        /// <summary>Lists the active revisions of every item of the content type in the logged-in vault.</summary>
        protected void FillServerTemplateListFromRawSearch(string contentTypeGuid, TTemplateKind kind, bool forceRefresh, RT_CommonInterfaces.IInterfaces list)
        {
            var vault = Utils.GetLoggedinVault();
            if (vault == null)
                return;

            var result = vault.SearchItemRevisions(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, contentTypeGuid,
                string.Empty, string.Empty, 0, new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]), null, null);
            if (result == null || !result.GetOutput().GetSuccess())
                return;

            foreach (var revision in result.GetItemRevisions().GetEnumerable<IULB_ItemRevision>().Where(i => i.GetIsActive()))
            {
                list.Add(TemplateInfo.CreateServer(kind, string.Empty,
                    DXP.Utils.GetRevisionDisplayName(revision, true),
                    DXP.Utils.GetRevisionDisplayName(revision, false),
                    vault.GetVaultGUID(), revision.GetItemGUID(), revision.GetItemHRID(),
                    revision.GetGUID(), revision.GetHRID(), revision.GetLifeCycleStateGUID(), revision.GetFolderGUID(),
                    revision.GetDescription(), DXP.Utils.GetRevisionNote(revision), string.Empty));
            }
        }
    }

    public partial class DataProviderProject
    {
        /// <summary>
        /// Asks the vault for the template revisions; the answer fills the server list in
        /// HandleLoadServerTemplatesInfoCallback. Synchronous mode waits for the answer here.
        /// </summary>
        private IULB_ItemRevisionsResult LoadServerTemplatesInfo(string guids, bool forceSynchronoues)
        {
            var vault = Utils.GetLoggedinVault();
            if (vault == null || string.IsNullOrEmpty(guids))
                return null;

            var flags = new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]);
            if (forceSynchronoues)
            {
                var result = vault.GetItemRevisionsByGUID(guids, flags, null, null);
                result.WaitUntilDone(int.MaxValue);
                HandleLoadServerTemplatesInfoCallback(result);
                return null;
            }

            return vault.GetItemRevisionsByGUID(guids, flags, new AsyncCallbackDxp(HandleLoadServerTemplatesInfoCallback), null);
        }
    }

    public partial class DataProviderManager
    {
        /// <summary>
        /// Searches the logged-in vault for the items of the providers' content types; the answer
        /// arrives in HandleGetServerTemplateListFromRawSearchCallback. Without a vault the list is
        /// empty.
        /// </summary>
        public ITemplatesAsyncResult AsyncGetServerTemplateListForEditing(TTemplateKindSet kinds, bool forceRefresh, Action<ITemplatesAsyncResult> callback)
        {
            var asyncResult = new TemplatesAsyncResult(callback);
            var vault = Utils.GetLoggedinVault();
            var contentTypes = GetDataProviderList(kinds).Where(i => i.IsSupportedGetServerTemplatesForEditing).Select(i => i.ContentTypeGuid).ToList();
            if (vault == null || !contentTypes.Any())
            {
                asyncResult.SetSuccess();
                return asyncResult;
            }

            var context = vault.CreateAsyncContext();
            context.SetParameterIntf(ParameterNameVault, vault);
            context.SetParameterIntf(ParameterNameTemplatesAsyncResult, asyncResult);
            vault.SearchItems(string.Empty, string.Empty, string.Join("|", contentTypes), string.Empty, string.Empty, string.Empty, 0,
                new TEDMS_GetOptions(), new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]),
                new AsyncCallbackDxp(HandleGetServerTemplateListFromRawSearchCallback), context);
            return asyncResult;
        }
    }

    public partial class DataProviderDefaultTemplate
    {
        /// <summary>
        /// Resolves the server defaults, one vault query per vault; the result holds the local
        /// defaults already and is completed when every query has answered.
        /// </summary>
        ITemplatesAsyncResult AsyncFillServerDefaultTemplateList(List<DefaultTemplateInfo> serverTemplateInfoList, List<ITemplateInfo> templateList, Action<ITemplatesAsyncResult> callback)
        {
            ClearVaultAsyncResultList();
            var asyncResult = new TemplatesAsyncResult(callback);
            templateList.ForEach(i => asyncResult.TemplateList().Add(i));

            foreach (var group in GroupServerDefaultTemplateListByServer(serverTemplateInfoList))
            {
                var vault = EDP.Utils.GetVaultManager()?.GetInstalledVaultByGUID(group.Key);
                var defaultTemplateList = new DXP.ADInterfaces();
                group.Value.ForEach(i => defaultTemplateList.Add(i));
                if (vault == null)
                {
                    group.Value.ForEach(i => CreateInvalidServerDefaultTemplate(group.Key, i, asyncResult.TemplateList()));
                    continue;
                }

                var context = vault.CreateAsyncContext();
                context.SetParameterIntf(ParameterNameTemplatesAsyncResult, asyncResult);
                context.SetParameterIntf(ParameterNameDefaultTemplateInfoList, defaultTemplateList);
                var itemGuids = string.Join("|", group.Value.Select(i => i.ItemGuid()));
                vaultAsyncResultList.Add(vault.GetItemsByGUID(itemGuids, new TEDMS_GetOptions(), new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]),
                    new AsyncCallbackDxp(HandleGetVaultItemsCallback), context));
            }

            if (!vaultAsyncResultList.Any())
            {
                asyncResult.SetSuccess();
            }
            return asyncResult;
        }

        /// <summary>Lets the user pick a revision of the kind's content type in the vault explorer.</summary>
        public ITemplateInfo ChooseDefaultTemplateFromServer(TTemplateKind kind, string currentVauldGuid, string currentItemGuid)
        {
            var releaseManager = DXP.GlobalVars.EDesignData?.GetState_ReleaseManager();
            if (releaseManager == null)
                return null;

            string vaultGuid = currentVauldGuid, itemGuid = currentItemGuid, revisionGuid = string.Empty;
            if (!releaseManager.ChooseRevision(ref vaultGuid, ref itemGuid, ref revisionGuid, Utils.GetChooseDefaultTemplateContentTypeFilter(kind)))
                return null;

            var vault = EDP.Utils.GetVaultManager()?.GetInstalledVaultByGUID(vaultGuid);
            var revision = vault?.ItemRevisionByGUID(revisionGuid);
            if (revision == null)
                return null;

            return TemplateInfo.CreateServer(kind, string.Empty,
                DXP.Utils.GetRevisionDisplayName(revision, true), DXP.Utils.GetRevisionDisplayName(revision, false),
                vaultGuid, revision.GetItemGUID(), revision.GetItemHRID(), revision.GetGUID(), revision.GetHRID(),
                revision.GetLifeCycleStateGUID(), revision.GetFolderGUID(), revision.GetDescription(), DXP.Utils.GetRevisionNote(revision), string.Empty);
        }
    }
}

namespace Melnotro.TemplateManager.ViewModels
{
    public partial class TemplatesViewModel
    {
        /// <summary>
        /// Fills the display path of server defaults of one vault from its folder tree; the tree
        /// is read once per vault and then kept.
        /// </summary>
        private void SetServerTemplatePath(List<TemplateInfoViewModel> templateList)
        {
            var vault = GetVaultByGUID(templateList.FirstOrDefault()?.VaultGUID);
            if (vault == null)
            {
                templateList.ForEach(t => t.TemplatePath = WrongLinkStatus);
                return;
            }

            if (vaultFoldersCache.TryGetValue(vault, out var folders))
            {
                SetServerTemplatePath(templateList, vault.GetHRID(), folders);
                return;
            }

            var context = vault.CreateAsyncContext();
            context.SetParameterIntf("vault", vault);
            context.SetParameterIntf("templateList", templateList);
            context.SetParameter("vaultHRID", vault.GetHRID());
            asyncFoldersResults.Add(vault.GetAllFolders(new TEDMS_VaultFlags(new TEDMS_VaultFlag[1]), new AsyncCallbackDxp(OnFoldersResult), context));
        }
    }
}
