/*
 * Reads and writes the per-document-kind default template settings in the workspace preferences,
 * and turns the stored entries into template info objects. Reading takes, for each supported kind,
 * the first non-empty preference path across its project document kinds. It then sorts the entries
 * into local file paths and vault item links according to the requested source. Local entries
 * become template infos at once; vault links go, with the partly filled list, to
 * AsyncFillServerDefaultTemplateList, and vault answers return through
 * HandleGetVaultItemsCallback. Writing clears all stored defaults, then stores each template's
 * path, a file name or a dxp vault link, under every project document kind of its template kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.DataInfo;
using Melnotro.TemplateManager.Common.Interfaces;
using Melnotro.Controls.Wpf;
using Melnotro.TemplateManager.Forms;
using Melnotro.TemplateManager.ViewModels;
using TripleS.ViewModels;
using Melnotro.Dxp.Classes;
using System.Windows.Threading;
using Common = Melnotro.TemplateManager.Common;
using System.Windows;

namespace Melnotro.TemplateManager.DataProviders
{
    public partial class DataProviderDefaultTemplate
    {
        /// <summary>
        /// Used as both display name and revision name for server defaults whose vault item could
        /// not be resolved.
        /// </summary>
        const string Unknown = "<Unknown>";
        /// <summary>
        /// Keys under which HandleGetVaultItemsCallback reads the async result and the default
        /// template info list back from a vault query context.
        /// </summary>
        const string ParameterNameTemplatesAsyncResult = "TemplatesAsyncResult";
        const string ParameterNameDefaultTemplateInfoList = "DefaultTemplateInfoList";
        /// <summary>
        /// Vault queries still outstanding. An answer whose result is not in this list is ignored,
        /// and the overall result is set to success only once the list becomes empty.
        /// </summary>
        List<Rt_EDMS.IULB_ItemsResult> vaultAsyncResultList = new List<Rt_EDMS.IULB_ItemsResult>();

        /// <summary>
        /// Without workspace preferences, the returned result is already in error state and no
        /// lookup runs. Otherwise the stored defaults are loaded, filtered by source and filled
        /// into the result that is returned.
        /// </summary>
        public ITemplatesAsyncResult AsyncGetDefaultTemplateList(RT_Workspace.TTemplateSource source, Action<ITemplatesAsyncResult> callback)
        {           
            var preferences = EDP.GlobalVars.EDPWorkspace?.DM_Preferences();
            if (preferences == null)
            {
                var earlyAsyncResult = new TemplatesAsyncResult(callback);
                earlyAsyncResult.SetError("Preferences are not available");
                return earlyAsyncResult;
            }
            var templateInfoList = LoadDefaultTemplateInfoList(preferences);
            return AsyncFillDefaultTemplateList(templateInfoList, source, callback);
        }

        /// <summary>
        /// A null list or missing preferences leaves everything untouched. Otherwise every stored
        /// default is cleared before the entries are written, so templates absent from the list
        /// lose their default, and an empty list clears all defaults.
        /// </summary>
        public void SetDefaultTemplateList(List<RT_Workspace.ITemplateInfo> list)
        {
            if (list == null)
                return ;
            var preferences = EDP.GlobalVars.EDPWorkspace?.DM_Preferences();
            if (preferences == null)
                return;
            preferences.ClearDefaultTemplateFiles();
            list.ForEach(i => SetDefaultTemplate(i, preferences));
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, no file name comes back, the file does not
        /// exist, or the file fails the support check; only the last case shows a warning.
        /// </summary>
        public RT_Workspace.ITemplateInfo ChooseDefaultTemplateFromDisk(RT_Workspace.TTemplateKind kind)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = Utils.BuildSupportedDefaultTemplateFileExtensionsPattern(kind);
                openFileDialog.FilterIndex = 1;
                // The dialog starts in the schematic template path from preferences when that
                // folder exists; otherwise RestoreDirectory is set instead.
                var initialDirectory = EDP.GlobalVars.EDPWorkspace?.DM_Preferences()?.GetTemplatePath_Sch();
                if (!string.IsNullOrEmpty(initialDirectory) && Directory.Exists(initialDirectory))
                {
                    openFileDialog.InitialDirectory = initialDirectory;
                }
                else
                {
                    openFileDialog.RestoreDirectory = true;
                }
                
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return null;
                var fileName = openFileDialog.FileNames.Length > 0 ? openFileDialog.FileNames[0] : string.Empty;
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                    return null;
                if (!Utils.IsSupportedTemplateFile(fileName, kind, true))
                {
                    Melnotro.Controls.Wpf.MessageBox.ShowWarning("The chosen file could not be used as default template. Please check the validity of the file.", "Template default");
                    return null;
                } 
                return TemplateInfo.CreateLocal(kind, string.Empty, fileName, string.Empty);
            }
        }

        /// <summary>
        /// Writes one preference key per project document kind that supports the template kind, all
        /// with the same path. The key is "projectKind:documentKind", except for FREEDOCSPROJECT,
        /// which uses the bare document kind.
        /// </summary>
        void SetDefaultTemplateDocumentPath(RT_Workspace.TTemplateKind templateKind, string documentKind, string path, RT_Workspace.IWorkspacePreferences preferences)
        {
            var projectDocumentKindList = Utils.GetSupportedProjectDocumentKindsByTemplateKind(templateKind);

            foreach (var projectDocumentKind in projectDocumentKindList)
            {
                string sDocKind = Utils.IsSameText(projectDocumentKind, "FREEDOCSPROJECT") 
                    ? documentKind
                    : projectDocumentKind + ":" + documentKind;
                preferences.SetDefaultTemplateFile_NotExpanded(sDocKind, path); 
            }
        }

        /// <summary>
        /// Null templates and unsupported kinds are skipped, and a source that yields an empty path
        /// stores nothing.
        /// </summary>
        void SetDefaultTemplate(RT_Workspace.ITemplateInfo templateInfo, RT_Workspace.IWorkspacePreferences preferences)
        {
            if (templateInfo == null || !Utils.IsSupportedDefaultTemplateKind(templateInfo.Kind()))
                return;
            var path = BuildDefaultTemplatePath(templateInfo);
            if (!string.IsNullOrEmpty(path))
            {
                var docKind = Utils.GetDocumentKindByTemplateKindToSetDefault(templateInfo.Kind(), templateInfo.SubKind());
                SetDefaultTemplateDocumentPath(templateInfo.Kind(), docKind, path, preferences);
            }
        }

        /// <summary>
        /// Local templates store their full file name. Server templates store a dxp link from the
        /// vault and item GUIDs, fixed to the last revision, with the kind's file extensions joined
        /// by commas.
        /// </summary>
        string BuildDefaultTemplatePath(RT_Workspace.ITemplateInfo template)
        {
            switch (template.Source())
            {
                case RT_Workspace.TTemplateSource.Local:
                    return  template.FullFileName();

                case RT_Workspace.TTemplateSource.Server:
                    // Every dot is removed after joining, so extensions ".ab" and ".cd" give
                    // "ab,cd".
                    var fileExtsWOPoints = string.Join(",", Utils.GetTemplateFileExtensions(template.Kind(), true)).Replace(".", string.Empty);
                    return $"dxp://VaultExplorer:Navigate_URL?VaultGUID={template.VaultGUID()}&ItemGUID={template.ItemGUID()}&RevisionMode=Last&FileExt={fileExtsWOPoints}"; 
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds at most one entry per document kind. A kind whose document kind is already listed
        /// (compared with IsSameText) is skipped, and its project document kinds are probed in
        /// order with the first non-empty path winning. Kinds with no stored path add nothing, so
        /// the result can be empty.
        /// </summary>
        List<DefaultTemplateInfo> LoadDefaultTemplateInfoList(RT_Workspace.IWorkspacePreferences preferences)
        {
            var templateInfoList = new List<DefaultTemplateInfo>();
            var path = string.Empty;
            foreach (var kind in Consts.SupportedDefaultTemplateKinds)
            {
                string docKind = Utils.GetDocumentKindByTemplateKindToSetDefault(kind, string.Empty);
                if (!templateInfoList.Any(i => Utils.IsSameText(i.DocKind(), docKind)))
                {
                    var projectDocumentKindList = Utils.GetSupportedProjectDocumentKindsByTemplateKind(kind);
                    foreach (var projectDocumentKind in projectDocumentKindList)
                    {
                        string sDocKind = Utils.IsSameText(projectDocumentKind, "FREEDOCSPROJECT")
                          ? docKind
                          : projectDocumentKind + ":" + docKind;
                        path = preferences.GetDefaultTemplateFile_NotExpanded(sDocKind);
                        if (!string.IsNullOrEmpty(path))
                        {
                            templateInfoList.Add(new DefaultTemplateInfo(kind, docKind, path));
                            break;
                        }
                    }
                }
            }
            return templateInfoList;
        }

        /// <summary>
        /// Vault item links are kept only for source Any or Server, and other paths only for Any or
        /// Local; the rest are dropped. Local entries fill templateList synchronously, so the
        /// server step starts with them already present.
        /// </summary>
        ITemplatesAsyncResult AsyncFillDefaultTemplateList(List<DefaultTemplateInfo> templateInfoList, RT_Workspace.TTemplateSource source, Action<ITemplatesAsyncResult> callback)
        {
            var localTemplateInfoList = new List<DefaultTemplateInfo>();
            var serverTemplateInfoList = new List<DefaultTemplateInfo>();

            foreach (var templateInfo in templateInfoList)
            {
                if (Utils.IsVaultItemLink(templateInfo.Path()))
                {
                    if (source == RT_Workspace.TTemplateSource.Any || source == RT_Workspace.TTemplateSource.Server)
                        serverTemplateInfoList.Add(templateInfo);
                }
                else
                {
                    if (source == RT_Workspace.TTemplateSource.Any || source == RT_Workspace.TTemplateSource.Local)
                        localTemplateInfoList.Add(templateInfo);
                }
            }

            var templateList = new List<RT_Workspace.ITemplateInfo>();
            FillLocalDefaultTemplateList(localTemplateInfoList, templateList);
            return AsyncFillServerDefaultTemplateList(serverTemplateInfoList, templateList, callback);
        }

        /// <summary>
        /// Uses each entry's kind, sub kind and stored path; no file existence check is made here.
        /// </summary>
        void FillLocalDefaultTemplateList(List<DefaultTemplateInfo> templateInfoList, List<RT_Workspace.ITemplateInfo> templateList)
        {
            foreach (var templateInfo in templateInfoList)
            {
                var ti = TemplateInfo.CreateLocal(templateInfo.Kind(), templateInfo.SubKind(), templateInfo.Path(), string.Empty);
                templateList.Add(ti);
            }
        }

        void CreateValidServerDefaultTemplate(string vaultGuid, Rt_EDMS.IULB_ItemRevision itemRevision, Common.Interfaces.IDefaultTemplateInfo templateInfo, RT_CommonInterfaces.IInterfaces templateList)
        {
            var ti = TemplateInfo.CreateServer(templateInfo.Kind(), templateInfo.SubKind(),
                DXP.Utils.GetRevisionDisplayName(itemRevision, true),
                DXP.Utils.GetRevisionDisplayName(itemRevision, false),
                vaultGuid,
                itemRevision.GetItemGUID(),
                itemRevision.GetItemHRID(),
                itemRevision.GetGUID(),
                itemRevision.GetHRID(),
                itemRevision.GetLifeCycleStateGUID(),
                itemRevision.GetFolderGUID(),
                itemRevision.GetDescription(),
                DXP.Utils.GetRevisionNote(itemRevision),
                string.Empty);
            templateList.Add(ti);
        }

        /// <summary>
        /// Placeholder for an unresolved item. It keeps kind, sub kind, vault GUID and stored item
        /// GUID, shows Unknown as both names and leaves every other field empty, so the entry still
        /// appears in the list.
        /// </summary>
        void CreateInvalidServerDefaultTemplate(string vaultGuid, Common.Interfaces.IDefaultTemplateInfo templateInfo, RT_CommonInterfaces.IInterfaces templateList)
        {
            var ti = TemplateInfo.CreateServer(templateInfo.Kind(), templateInfo.SubKind(), Unknown, Unknown, vaultGuid, templateInfo.ItemGuid(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            templateList.Add(ti);
        }

        /// <summary>
        /// Groups vault link entries by the group id parsed from their path, ignoring case; entries
        /// whose path does not parse are left out.
        /// </summary>
        Dictionary<string, List<DefaultTemplateInfo>> GroupServerDefaultTemplateListByServer(List<DefaultTemplateInfo> templateInfoList)
        {
            var result = new Dictionary<string, List<DefaultTemplateInfo>>(StringComparer.OrdinalIgnoreCase);
            foreach (var templateInfo in templateInfoList)
            {
                string groupId, itemGuid;
                if (Utils.TryToParseVaultItemLink(templateInfo.Path(), out groupId, out itemGuid))
                {
                    List<DefaultTemplateInfo> list;
                    if (!result.TryGetValue(groupId, out list))
                    {
                        list = new List<DefaultTemplateInfo>();
                        result.Add(groupId, list);
                    }
                    list.Add(templateInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Ignores non-item results, results without context, and results no longer tracked, such
        /// as after ClearVaultAsyncResultList. Removing the result first also drops a second
        /// delivery of the same answer. When this was the last tracked query, the overall result is
        /// set to success.
        /// </summary>
        void HandleGetVaultItemsCallback(object result)
        {
            var itemsResult = result as Rt_EDMS.IULB_ItemsResult;
            if (itemsResult == null)
                return;
            if (!vaultAsyncResultList.Remove(itemsResult))
                return;
            var context = itemsResult.GetContext();
            if (context == null)
                return;
            var asyncResult = context.GetParameterIntf(ParameterNameTemplatesAsyncResult) as ITemplatesAsyncResult;
            var defaultTemplateList = context.GetParameterIntf(ParameterNameDefaultTemplateInfoList) as RT_CommonInterfaces.IInterfaces;
            CreateServerDefaultTemplateList(itemsResult, defaultTemplateList, asyncResult.TemplateList());
            if (!vaultAsyncResultList.Any())
                SetServerTemplatesAsyncResultSuccessAndClear(asyncResult as TemplatesAsyncResult);
        }

        /// <summary>
        /// Cancels pending callbacks, and emptying the list makes HandleGetVaultItemsCallback drop
        /// any answer that still arrives.
        /// </summary>
        void ClearVaultAsyncResultList()
        {
            vaultAsyncResultList.ForEach(i => i.CancelCallback());
            vaultAsyncResultList.Clear();
        }

        /// <summary>
        /// The finally block empties the shared tracking list even if SetSuccess throws.
        /// </summary>
        void SetServerTemplatesAsyncResultSuccessAndClear(TemplatesAsyncResult asyncResult)
        {
            try
            {
                asyncResult.SetSuccess();
            }
            finally
            {
                ClearVaultAsyncResultList();
            }
        }

        /// <summary>
        /// Adds one template per default info entry in the context list; entries of another type
        /// are skipped. A failed query, a missing item, or an empty revision list gives an Unknown
        /// placeholder; otherwise the first returned revision builds a full server template.
        /// </summary>
        void CreateServerDefaultTemplateList(Rt_EDMS.IULB_ItemsResult itemsResult, RT_CommonInterfaces.IInterfaces defaultTemplateInfoList, RT_CommonInterfaces.IInterfaces templateList)
        {
            for (int i = 0; i < defaultTemplateInfoList.GetCount(); i++)
            {
                var templateInfo = defaultTemplateInfoList.GetItem(i) as Common.Interfaces.IDefaultTemplateInfo;
                if (templateInfo != null)
                {
                    if (itemsResult.GetResult().GetSuccess())
                    {
                        var item = itemsResult.GetItemByGUID(templateInfo.ItemGuid());
                        var itemRevisionList  = item?.GetRevisions()?.GetEnumerable<Rt_EDMS.IULB_ItemRevision>().ToList();
                        var firstItemRevision = itemRevisionList != null && itemRevisionList.Count > 0 ? itemRevisionList[0] : null;
                        if (firstItemRevision != null)
                            CreateValidServerDefaultTemplate(itemsResult.VaultGUID(), firstItemRevision, templateInfo, templateList);
                        else
                            CreateInvalidServerDefaultTemplate(itemsResult.VaultGUID(), templateInfo, templateList);
                    }
                    else
                    {
                        CreateInvalidServerDefaultTemplate(itemsResult.VaultGUID(), templateInfo, templateList);
                    }
                }
            }
        }
    }
}
