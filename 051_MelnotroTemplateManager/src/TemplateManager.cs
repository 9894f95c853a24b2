/*
 * Manages templates for the host workspace: list queries, caching and server events go to
 * DataProviderManager, and default-template handling goes to DataProviderDefaultTemplate. The
 * class itself carries out the user-facing actions: adding, uploading, migrating, editing, viewing
 * history and deleting templates. Most actions need a logged-in vault from
 * Common.Utils.GetLoggedinVault and quietly return false, null or nothing without one. Server work
 * is described by a parameter string built with Utils.SetParamterValue and then either sent
 * through the message router to a WorkspaceManager command or passed to a design data method.
 * Actions that open an editor or history first ask the user to close preferences without saving,
 * and only then broadcast the closing notification.
 */
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.DataProviders;
using Melnotro.TemplateManager.Views;
using Melnotro.Dxp.Classes;
using RT_ClientServerInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using DXP;
using RT_CommonInterfaces;
using RT_ComponentSearch;
using Melnotro.TemplateManager.Common.Interfaces;
using Melnotro.TemplateManager.DataInfo;
using RT_Workspace;
using System.Resources;
using System.Runtime.InteropServices;
using Environment = System.Environment;
using Path = System.IO.Path;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using Utils = DXP.Utils;
using GlobalVars = DXP.GlobalVars;
using Image = System.Drawing.Image;

namespace Melnotro.TemplateManager
{
    /// <summary>
    /// Implementation of ITemplateManager interface of RT_Workspace module.
    /// </summary>
    public partial class TemplateManager : ITemplateManager, ITemplateManagerOptions, IServerEventHandler
    {
        /// <summary>
        /// Shared by all instances, so the WPF resource dictionary is merged into the theme only by
        /// the first manager constructed in the process.
        /// </summary>
        private static bool isResourcesAdded;

        /// <summary>
        /// Deferred so the options form is built and initialized on the first GetOptionsPage call;
        /// later calls reuse that same form.
        /// </summary>
        private readonly Lazy<TemplatesOptionsForm> optionsForm; 

        /// <summary>
        /// Owns the template list caches; list requests, cache invalidation and server connection
        /// events are all forwarded here.
        /// </summary>
        private DataProviderManager dataProviderManager = new DataProviderManager();
        /// <summary>
        /// Serves the default-template list and the pickers used to choose a default from disk or
        /// server.
        /// </summary>
        private DataProviderDefaultTemplate dataProviderDefaultTemplate = new DataProviderDefaultTemplate();

        public TemplateManager()
        {
            this.optionsForm = new Lazy<TemplatesOptionsForm>(this.CreateOptionsForm);

            if (!isResourcesAdded)
            {
                // Component path to the resource dictionary inside this assembly; it is loaded and
                // merged before the flag is set.
                var wpfAssemblyPath = "/Melnotro.TemplateManager;component/Views/Resources.xaml";
                var wpfResources = Melnotro.Controls.Wpf.Themes.ThemeManager.GetAssemblyDictionary(wpfAssemblyPath);
                Melnotro.Controls.Wpf.Themes.ThemeManager.MergedDictionary(wpfResources);

                isResourcesAdded = true;
            }
        }

        /// <summary>
        /// Get template list
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        public IInterfaces GetTemplateList(TTemplateSource argSource, TTemplateKind argKind, [MarshalAs(UnmanagedType.I1)] bool argForceRefresh)
        {
            // Wraps the single kind in a one-element set so both list entry points go through the
            // same provider call.
            return GetTemplateListExt(argSource, new TTemplateKindSet(new[] { argKind }), argForceRefresh);
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        public IInterfaces GetTemplateListExt(TTemplateSource argSource, TTemplateKindSet argKinds, [MarshalAs(UnmanagedType.I1)] bool argForceRefresh)
        {
            return this.dataProviderManager.GetTemplateList(argSource, argKinds, argForceRefresh);
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        public Rt_EDMS.IULB_Folder GetOrCreateTemplateFolder([In, MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDMS_Vault argVault, [In, MarshalAs(UnmanagedType.BStr)] string argContentTypeGUID)
        {
            return Common.Utils.GetOrCreateTemplateFolder(argVault, argContentTypeGUID);
        }

        /// <summary>
        /// The callback is handed to the provider together with the request; when it fires is
        /// decided there.
        /// </summary>
        public ITemplatesAsyncResult AsyncGetServerTemplateListForEditing(TTemplateKindSet kinds, bool forceRefresh, Action<ITemplatesAsyncResult> callback)
        {
            return this.dataProviderManager.AsyncGetServerTemplateListForEditing(kinds, forceRefresh, callback);
        }

        public ITemplatesAsyncResult AsyncGetLocalTemplateListForEditing(TTemplateKindSet kinds, string path, Action<ITemplatesAsyncResult> callback)
        {
            return this.dataProviderManager.AsyncGetLocalTemplateListForEditing(kinds, path, callback);
        }

        public IOptionsPage GetOptionsPage()
        {
            // Each call creates a new OptionsPage, but all of them wrap the one lazily created
            // form.
            return new OptionsPage(this.optionsForm.Value);
        }

        private TemplatesOptionsForm CreateOptionsForm()
        {
            // The form receives this manager, and Initialize runs before the form is returned, so
            // optionsForm.Value never yields an uninitialized form.
            var form = new TemplatesOptionsForm(this);
            form.Initialize();
            return form;
        }

        #region IServerEventHandler members

        /// <summary>
        /// Server events are only forwarded, because the cached lists they affect live in the data
        /// provider manager.
        /// </summary>
        public void HandleConnectToServer()
        {
            this.dataProviderManager.HandleConnectToServer();
        }

        public void HandleDisconnectFromServer()
        {
            this.dataProviderManager.HandleDisconnectFromServer();
        }

        public void HandleReleaseCommited([In, MarshalAs(UnmanagedType.BStr)] string argContentTypeGUID)
        {
            this.dataProviderManager.HandleReleaseCommited(argContentTypeGUID);
        }

        #endregion IServerEventHandler members

        public void InvalidateCache(TTemplateSource source, TTemplateKind kind)
        {
            this.dataProviderManager.InvalidateCache(source, kind);
        }

        /// <summary>
        /// refreshRequired stays false unless a BOM upload succeeds. If there is no vault or no
        /// design data, the method returns with nothing done.
        /// </summary>
        public void AddNewTemplate(TTemplateKind kind, out bool refreshRequired)
        {
            refreshRequired = false;

            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return;
            }

            var designData = GlobalVars.EDesignData;
            if (designData == null)
            {
                return;
            }

            // BOM templates are added by uploading a file from disk instead of opening an editor,
            // and no preferences prompt is shown; the upload result becomes refreshRequired.
            if (kind == TTemplateKind.TTEMPLATEKIND_BOM)
            {
                refreshRequired = this.AddNewBOMTemplate(designData, vault);
                return;
            }

            // For all other kinds the user must agree to discard preference changes; Cancel leaves
            // preferences open and creates nothing.
            if (!this.AskToClosePreferencesFormToOpenEditor())
            {
                return;
            }

            this.ClosePreferencesForm();

            this.OpenNewTemplateEditor(designData, vault, kind);
        }

        /// <summary>
        /// Steps run in order: confirm, upload, then archive. The original file is archived and
        /// deleted only after MigrateTemplateToServer returns true. For example, a file in C:\T
        /// gives base path C:\T and an archive C:\T\original_template.zip, or the next free
        /// numbered name.
        /// </summary>
        public bool MigrateTemplate(string fullFileName, TTemplateKind kind)
        {
            if (string.IsNullOrEmpty(fullFileName) || !File.Exists(fullFileName))
            {
                return false;
            }

            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return false;
            }

            var baseTemplatePath = Path.GetDirectoryName(fullFileName);
            // The archive name is worked out before confirmation so that the dialog can show it to
            // the user.
            var archiveFullFileName = this.GetArchiveFileName(baseTemplatePath);
            if (!this.ConfirmToMigrateTemplate(archiveFullFileName))
            {
                return false;
            }

            if (!this.MigrateTemplateToServer(fullFileName, kind, vault))
            {
                return false;
            }

            this.ArchiveMigratedTemplate(fullFileName, archiveFullFileName);
            return true;
        }

        public bool UploadTemplateFromDisk()
        {
            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return false;
            }

            // Passing null lets the dialog offer every supported extension; the template kind is
            // then taken from the chosen file name.
            var fullFileName = this.ChooseTemplateFromDisk(null);
            if (string.IsNullOrEmpty(fullFileName) || !File.Exists(fullFileName))
            {
                return false;
            }

            var kind = Common.Utils.GetTemplateKindByFileNameForUpload(fullFileName);
            // A file whose name maps to no template kind gets a warning and is not uploaded.
            if (!kind.HasValue)
            {
                this.ShowInvalidTemplateFileToUploadWarning();
                return false;
            }

            return this.MigrateTemplateToServer(fullFileName, kind.Value, vault);
        }

        /// <summary>
        /// Adds a new revision to an existing server item. All three identifiers must be non-empty,
        /// and the chosen file must match the given kind. The method returns true once the request
        /// has been issued.
        /// </summary>
        public bool UploadNewTemplateRevision(string itemGuid, string itemRevisionGuid, string folderGuid, TTemplateKind kind)
        {
            if (string.IsNullOrEmpty(itemGuid) || string.IsNullOrEmpty(itemRevisionGuid) || string.IsNullOrEmpty(folderGuid))
            {
                return false;
            }

            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return false;
            }

            var fullFileName = this.ChooseTemplateFromDisk(kind);
            if (string.IsNullOrEmpty(fullFileName) || !File.Exists(fullFileName))
            {
                return false;
            }

            if (!Common.Utils.IsSupportedTemplateFile(fullFileName, kind, false))
            {
                this.ShowInvalidTemplateFileToUploadWarning();
                return false;
            }

            // param starts empty and collects named values through the ref calls below; every key
            // describes the target item, revision, folder and content type.
            var param = string.Empty;
            Utils.SetParamterValue(ref param, "VaultGUID", vault.GetVaultGUID());
            Utils.SetParamterValue(ref param, "ItemGUID", itemGuid);
            Utils.SetParamterValue(ref param, "RevisionGUID", itemRevisionGuid);
            Utils.SetParamterValue(ref param, "FolderGUID", folderGuid);
            Utils.SetParamterValue(ref param, "ContentTypeGUID", Common.Utils.GetContentTypeGuidByTemplateKind(kind));

            // Schematic library templates are released as a project through the message router;
            // every other kind goes through the design data binary upload.
            if (kind == TTemplateKind.TTEMPLATEKIND_SCHLIB)
            {
                var revisionName = Path.GetFileNameWithoutExtension(fullFileName);
                Utils.SetParamterValue(ref param, "RevisionName", revisionName);
                Utils.SetParamterValue(ref param, "ProjFileName", fullFileName);
                Utils.SetParamterValue(ref param, "KeepFoldersAndContent", "False");

                Utils.MessageRouterSendCommandToModule("WorkspaceManager:ReleaseProjectToVault", ref param, GlobalVars.Client.GetCurrentView());
            }
            else
            {
                var designData = GlobalVars.EDesignData;
                if (designData == null)
                {
                    return false;
                }

                var docType = Common.Utils.GetDocumentKindByTemplateKindToUpload(kind);
                Utils.SetParamterValue(ref param, "DocType", docType);

                // The binary file document type also needs an explicit document extension; other
                // document types are sent without DocExt.
                if (Common.Utils.IsSameText(docType, "MelnotroBinaryFileDocument"))
                {
                    Utils.SetParamterValue(ref param, "DocExt", ".MelnotroBinaryFileDoc");
                }

                Utils.SetParamterValue(ref param, "SimpleUploadMode", "False");
                Utils.SetParamterValue(ref param, "HideMode", "True");
                Utils.SetParamterValue(ref param, "cPath_0", fullFileName);
                Utils.SetParamterValue(ref param, "FileExt", string.Empty);
                designData.FreeBynaryUpload(ref param);
            }

            return true;
        }

        public void EditLocalTemplate(string fullFileName)
        {
            // An empty path or a refused prompt returns early, before preferences are closed.
            if (string.IsNullOrEmpty(fullFileName) || !this.AskToClosePreferencesFormToOpenEditor())
            {
                return;
            }

            this.ClosePreferencesForm();

            this.OpenLocalTemplateEditor(fullFileName);
        }

        public void OpenHistoryServerTemplate(string itemGuid)
        {
            // The user is asked first. If the user confirms but the design data lacks the popup
            // interface or no vault is logged in, the method returns without closing preferences.
            if (string.IsNullOrEmpty(itemGuid) || !this.AskToClosePreferencesFormToOpenHistory())
            {
                return;
            }

            var popupInterface = GlobalVars.EDesignData as Rt_EDesignData.IEDesignData_VaultAspectItemsPopup;
            if (popupInterface == null)
            {
                return;
            }

            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return;
            }

            this.ClosePreferencesForm();

            popupInterface.OpenItemHistory(vault, itemGuid);
        }

        /// <summary>
        /// Lets the user pick a model through component search and turns the selected revision into
        /// server template info. Only PCBLIB is supported; other kinds throw from
        /// GetModelTypeToChooseFromServer. The method returns null without a vault, when selection
        /// fails, or when the revision GUID is empty.
        /// </summary>
        public ITemplateInfo ChooseTemplateFromServer(TTemplateKind kind)
        {
            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return null;
            }

            var modelType = this.GetModelTypeToChooseFromServer(kind);
            ModelIdentifier modelIdentifier;
            if (!EDP.Utils.GetComponentSearch().TrySelectModel(modelType, out modelIdentifier) || string.IsNullOrEmpty(modelIdentifier.RevisionGUID))
            {
                return null;
            }

            // The flags are built from a one-element array holding the enum's default value.
            Rt_EDMS.TEDMS_VaultFlags flags = new Rt_EDMS.TEDMS_VaultFlags(new Rt_EDMS.TEDMS_VaultFlag[1]);
            var asyncResult = vault.GetItemRevisionsByGUID(modelIdentifier.RevisionGUID, flags, null, null);
            // The async result goes to HandleFirstEditResult with a failure message before the
            // first revision is read.
            Common.Utils.HandleFirstEditResult((Rt_EDMS.IEDM_AsyncBasicResult)asyncResult, "Failed to get template revision");

            var revision = asyncResult.GetFirstItemRevision();
            // Every field comes from the revision or the vault; the two display names differ only
            // by the flag passed to GetRevisionDisplayName.
            return TemplateInfo.CreateServer(
                kind,
                string.Empty,
                Utils.GetRevisionDisplayName(revision, true),
                Utils.GetRevisionDisplayName(revision, false),
                vault.GetVaultGUID(),
                revision.GetItemGUID(),
                revision.GetItemHRID(),
                revision.GetGUID(),
                revision.GetHRID(),
                revision.GetLifeCycleStateGUID(),
                revision.GetFolderGUID(),
                revision.GetDescription(),
                Utils.GetRevisionNote(revision),
                "");
        }

        #region default list

        /// <summary>
        /// Default-template operations are delegated unchanged to the default-template provider.
        /// </summary>
        public ITemplatesAsyncResult AsyncGetDefaultTemplateList(TTemplateSource source, Action<ITemplatesAsyncResult> callback)
        {
            return this.dataProviderDefaultTemplate.AsyncGetDefaultTemplateList(source, callback);
        }

        public void SetDefaultTemplateList(List<ITemplateInfo> list)
        {
            this.dataProviderDefaultTemplate.SetDefaultTemplateList(list);
        }

        public ITemplateInfo ChooseDefaultTemplateFromDisk(TTemplateKind kind)
        {
            return this.dataProviderDefaultTemplate.ChooseDefaultTemplateFromDisk(kind);
        }

        public ITemplateInfo ChooseDefaultTemplateFromServer(TTemplateKind kind, string currentVauldGuid, string currentItemGuid)
        {
            return this.dataProviderDefaultTemplate.ChooseDefaultTemplateFromServer(kind, currentVauldGuid, currentItemGuid);
        }

        #endregion

        /// <summary>
        /// Picks and checks a BOM file, silently creates an item and revision in the BOM template
        /// folder, then uploads the file into that revision as a binary file document. It returns
        /// the upload result. For example, D:\bom\Parts.x gives the item comment Parts.
        /// </summary>
        private bool AddNewBOMTemplate(Rt_EDesignData.IEDesignDataInterface designData, Rt_EDMS.IEDMS_Vault vault)
        {
            var fullFileName = this.ChooseTemplateFromDisk(TTemplateKind.TTEMPLATEKIND_BOM);
            if (string.IsNullOrEmpty(fullFileName) || !File.Exists(fullFileName))
            {
                return false;
            }

            if (!Common.Utils.IsSupportedTemplateFile(fullFileName, TTemplateKind.TTEMPLATEKIND_BOM, false))
            {
                this.ShowInvalidTemplateFileToUploadWarning();
                return false;
            }

            var itemName = Path.GetFileNameWithoutExtension(fullFileName);
            // Fixed content type used both to find or create the folder and to create the item,
            // instead of a lookup by kind.
            const string contentTypeGuid = "0502BBD3-F70C-4433-9350-5399DA61301F";
            var folder = Common.Utils.GetOrCreateTemplateFolder(vault, contentTypeGuid);

            Rt_EDMS.IULB_Item item;
            Rt_EDMS.IULB_ItemRevision itemRevision;
            // If item creation fails or returns a null item or revision, nothing is uploaded and
            // the method reports no refresh.
            if (!this.CreateItemAndRevision(designData, vault, itemName, folder.GetGUID(), contentTypeGuid, out item, out itemRevision))
            {
                return false;
            }

            var param = string.Empty;
            Utils.SetParamterValue(ref param, "VaultGUID", vault.GetVaultGUID());
            Utils.SetParamterValue(ref param, "ItemGUID", item.GetGUID());
            Utils.SetParamterValue(ref param, "RevisionGUID", itemRevision.GetGUID());
            Utils.SetParamterValue(ref param, "FolderGUID", folder.GetGUID());
            Utils.SetParamterValue(ref param, "ContentTypeGUID", contentTypeGuid);
            Utils.SetParamterValue(ref param, "DocType", "MelnotroBinaryFileDocument");
            Utils.SetParamterValue(ref param, "DocExt", ".MelnotroBinaryFileDoc");
            Utils.SetParamterValue(ref param, "SimpleUploadMode", "False");
            Utils.SetParamterValue(ref param, "HideMode", "True");
            Utils.SetParamterValue(ref param, "cPath_0", fullFileName);
            Utils.SetParamterValue(ref param, "FileExt", string.Empty);
            return designData.FreeBynaryUpload(ref param);
        }

        /// <summary>
        /// Sends a local file to the vault as a new item. The content type and folder come from the
        /// kind, and the revision name is the file name without its extension. The method returns
        /// true once the command has been sent through the message router.
        /// </summary>
        private bool MigrateTemplateToServer(string fullFileName, TTemplateKind kind, Rt_EDMS.IEDMS_Vault vault)
        {            
            var route = string.Empty;
            var param = string.Empty;

            var contentTypeGuid = Common.Utils.GetContentTypeGuidByTemplateKind(kind);
            Utils.SetParamterValue(ref param, "ContentTypeGUID", contentTypeGuid);

            var folder = Common.Utils.GetOrCreateTemplateFolder(vault, contentTypeGuid);
            Utils.SetParamterValue(ref param, "FolderGUID", folder.GetGUID());

            var migratedTemplateName = Path.GetFileNameWithoutExtension(fullFileName);
            Utils.SetParamterValue(ref param, "RevisionName", migratedTemplateName);

            // A schematic library is released as a project together with its vault GUID; every
            // other kind is sent as a new item through SendToVault.
            if (kind == TTemplateKind.TTEMPLATEKIND_SCHLIB)
            {
                Utils.SetParamterValue(ref param, "ProjFileName", fullFileName);
                Utils.SetParamterValue(ref param, "KeepFoldersAndContent", "False");
                Utils.SetParamterValue(ref param, "VaultGUID", vault.GetVaultGUID());
                route = "WorkspaceManager:ReleaseProjectToVault";
            }
            else
            {
                Utils.SetParamterValue(ref param, "FileName", fullFileName);
                Utils.SetParamterValue(ref param, "ObjectKind", "NewAnything");
                Utils.SetParamterValue(ref param, "CreateNewItem", "True");
                route = "WorkspaceManager:SendToVault";
            }

            Utils.MessageRouterSendCommandToModule(route, ref param, GlobalVars.Client.GetCurrentView());
            return true;
        }

        /// <summary>
        /// Shows a single-file open dialog filtered by kind, or by every supported extension when
        /// kind is null. It returns the chosen path, or an empty string on cancel, which callers
        /// treat as no choice.
        /// </summary>
        private string ChooseTemplateFromDisk(TTemplateKind? kind)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Multiselect = false;

                dialog.Filter = Common.Utils.BuildSupportedTemplateFileExtensionsPattern(kind);
                dialog.FilterIndex = 1;

                // The null-conditional chain turns a missing workspace or preferences object into
                // a null path, so the dialog falls back to RestoreDirectory.
                var path = EDP.GlobalVars.EDPWorkspace?.DM_Preferences()?.GetTemplatePath_Sch();
                if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                {
                    dialog.InitialDirectory = path;
                }
                else
                {
                    dialog.RestoreDirectory = true;
                }

                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return string.Empty;
                }

                // With Multiselect off, FileNames holds at most one entry; the empty string guards
                // against none.
                return dialog.FileNames.FirstOrDefault() ?? string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no server manager, no session ID or no enterprise
        /// vault; the value is used only in the migration prompt.
        /// </summary>
        private string GetVaultHrid()
        {
            var dxpServerManager = EDP.Utils.GetDXPServerManager();
            if (dxpServerManager == null || string.IsNullOrEmpty(dxpServerManager.GetSessionID()) || dxpServerManager.GetEnterpriseVault() == null)
            {
                return string.Empty;
            }

            return dxpServerManager.GetEnterpriseVault().GetHRID();
        }

        private bool ConfirmToMigrateTemplate(string archiveFullFileName)
        {
            var title = "Template migration";
            var archiveFileName = Path.GetFileName(archiveFullFileName);
            var txt = $"Template will be migrated to server and shown in {this.GetVaultHrid()} section of this form. Original file will be archived in the same folder with the name '{archiveFileName}'";

            return MessageBox.Show(txt, title, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK;
        }

        /// <summary>
        /// Copies the template into a fresh temporary folder and zips that folder, so the archive
        /// holds just the file at its root. Only then are the original and the temporary folder
        /// deleted. If the copy or the zip throws, the exception escapes before the original is
        /// deleted.
        /// </summary>
        private void ArchiveMigratedTemplate(string templateFullFileName, string archiveFullFileName)
        {
            var tempPath = this.CreateTempFolder();
            var templateFileNameToArchive = this.GetTemplateFileNameToArchive(tempPath, templateFullFileName);

            File.Copy(templateFullFileName, templateFileNameToArchive);
            ZipFile.CreateFromDirectory(tempPath, archiveFullFileName);
            
            File.Delete(templateFullFileName);
            Directory.Delete(tempPath, true);
        }

        /// <summary>
        /// Returns the first free name in the folder. If original_template.zip and
        /// original_template_1.zip already exist, the loop checks index 2 and returns
        /// original_template_2.zip.
        /// </summary>
        private string GetArchiveFileName(string basePath)
        {
            var archiveFullFileName = Path.Combine(basePath, "original_template.zip");
            if (!File.Exists(archiveFullFileName))
            {
                return archiveFullFileName;
            }

            var index = 1;
            while (true)
            {
                archiveFullFileName = Path.Combine(basePath, $"original_template_{index}.zip");
                if (!File.Exists(archiveFullFileName))
                {
                    return archiveFullFileName;
                }

                index++;
            }
        }

        /// <summary>
        /// Same free-name search as for the archive, but it keeps the extension: a.ext, then
        /// a_1.ext, then a_2.ext.
        /// </summary>
        private string GetTemplateFileNameToArchive(string basePath, string fullFileName)
        {
            var templateFileName = Path.GetFileName(fullFileName);
            var templateFileNameToArchive = Path.Combine(basePath, templateFileName);
            if (!File.Exists(templateFileNameToArchive))
            {
                return templateFileNameToArchive;
            }

            var index = 1;
            var filenameWithoutExt = Path.GetFileNameWithoutExtension(fullFileName);
            var ext = Path.GetExtension(fullFileName);
            while (true)
            {
                templateFileNameToArchive = Path.Combine(basePath, $"{filenameWithoutExt}_{index}{ext}");
                if (!File.Exists(templateFileNameToArchive))
                {
                    return templateFileNameToArchive;
                }

                index++;
            }
        }

        private string CreateTempFolder()
        {
            // A new GUID as the folder name gives each archive run its own directory under the
            // user's temp path.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Any result other than OK, including closing the dialog, counts as refusal.
        /// </summary>
        private bool AskToClosePreferencesForm(string message)
        {
            var caption = "Unsaved Changes";
            return MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK;
        }

        private bool AskToClosePreferencesFormToOpenEditor()
        {
            var message = "Preferences will be closed without saving changes and template editor will be" + Environment.NewLine + "opened after clicking OK";
            return this.AskToClosePreferencesForm(message);
        }

        private bool AskToClosePreferencesFormToOpenHistory()
        {
            var message = "Preferences will be closed without saving changes and template history will be" + Environment.NewLine + "opened after clicking OK";
            return this.AskToClosePreferencesForm(message);
        }

        /// <summary>
        /// Broadcasts a system notification built from a fixed code through the client. Callers
        /// invoke this only after the user has agreed to close preferences.
        /// </summary>
        private void ClosePreferencesForm()
        {
            var notification = new DXP.SystemNotification(39);
            GlobalVars.Client.BroadcastNotification((INotification)notification);
        }

        /// <summary>
        /// An empty name means no Comment parameter is sent. The new revision is opened through
        /// batch edit rather than cloned; if item creation fails, no editor opens.
        /// </summary>
        private void OpenNewTemplateEditor(Rt_EDesignData.IEDesignDataInterface designData, Rt_EDMS.IEDMS_Vault vault, TTemplateKind kind)
        {
            var contentTypeGuid = Common.Utils.GetContentTypeGuidByTemplateKind(kind);
            var folder = Common.Utils.GetOrCreateTemplateFolder(vault, contentTypeGuid);

            Rt_EDMS.IULB_Item item;
            Rt_EDMS.IULB_ItemRevision itemRevision;
            if (!this.CreateItemAndRevision(designData, vault, string.Empty, folder.GetGUID(), contentTypeGuid, out item, out itemRevision))
            {
                return;
            }

            this.OpenRevisionForEditing(designData, vault, folder, item, itemRevision, false);
        }

        private void OpenLocalTemplateEditor(string fullFileName)
        {
            // A missing file is ignored silently; otherwise the workspace is asked to open the
            // file through the OpenObject command.
            if (!File.Exists(fullFileName))
            {
                return;
            }

            var route = "WorkspaceManager:OpenObject";
            var param = string.Empty;
            Utils.SetParamterValue(ref param, "Filename", fullFileName);

            Utils.MessageRouterSendCommandToModule(route, ref param, GlobalVars.Client.GetCurrentView());
        }

        /// <summary>
        /// Creates an item and its first revision in silent mode in the given folder and content
        /// type. It succeeds only when CreateNewItemExt returns true and both out values are
        /// non-null.
        /// </summary>
        private bool CreateItemAndRevision(Rt_EDesignData.IEDesignDataInterface designData, Rt_EDMS.IEDMS_Vault vault, string name, string folderGuid, string contentTypeGuid, out Rt_EDMS.IULB_Item item, out Rt_EDMS.IULB_ItemRevision itemRevision)
        {
            var param = string.Empty;
            if (!string.IsNullOrEmpty(name))
            {
                Utils.SetParamterValue(ref param, "Comment", name);
            }
            Utils.SetParamterValue(ref param, "SilentMode", "True");
            Utils.SetParamterValue(ref param, "VaultGUID", vault.GetVaultGUID());
            Utils.SetParamterValue(ref param, "FolderGUID", folderGuid);
            Utils.SetParamterValue(ref param, "ContentTypeGUID", contentTypeGuid);

            return designData.CreateNewItemExt(vault, ref param, out item, out itemRevision) && item != null && itemRevision != null;
        }

        /// <summary>
        /// Requires the design data to expose the popup interface, otherwise nothing opens.
        /// cloneData chooses between cloning the revision and batch editing it; batch edit takes
        /// the single item and revision wrapped in one-element interface lists.
        /// </summary>
        private void OpenRevisionForEditing(Rt_EDesignData.IEDesignDataInterface designData, Rt_EDMS.IEDMS_Vault vault, Rt_EDMS.IULB_Folder folder, Rt_EDMS.IULB_Item item, Rt_EDMS.IULB_ItemRevision itemRevision, bool cloneData)
        {
            var popupInterface = designData as Rt_EDesignData.IEDesignData_VaultAspectItemsPopup;
            if (popupInterface == null)
            {
                return;
            }

            if (cloneData)
            {
                popupInterface.CloneItemRevision(vault, folder, item, itemRevision);
            }
            else
            {
                var items = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
                items.Add(item);

                var revisions = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
                revisions.Add(itemRevision);

                popupInterface.BatchEditItemRevision(vault, folder, items.AsInterfaceList(), revisions.AsInterfaceList());
            }
        }

        private void ShowInvalidTemplateFileToUploadWarning()
        {
            MessageBox.ShowWarning("The chosen file could not be uploaded to the server. Please check the validity of the file.", "Template upload");
        }

        /// <summary>
        /// PCBLIB is the only kind mapped to a component-search model type; every other kind
        /// throws, and ChooseTemplateFromServer does not catch that.
        /// </summary>
        private string GetModelTypeToChooseFromServer(TTemplateKind kind)
        {
            if (kind == TTemplateKind.TTEMPLATEKIND_PCBLIB)
            {
                return "PCBLIB";
            }

            throw new Exception("Unsupported template kind to choose from server");
        }

        /// <summary>
        /// Asks the user first. The method returns true only when the file existed and was deleted;
        /// a missing file or a refusal returns false.
        /// </summary>
        internal bool DeleteLocalTemplate(string fullFileName)
        {
            if (!Utils.ConfirmNoYesWithCaption("Delete Template?", "Do you want to delete template from disk?"))
            {
                return false;
            }

            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both the GUID and the HRID are required. Each is wrapped in a one-element list converted
        /// to wide strings, and deletion keeps GUIDs. The method returns true once the delete call
        /// has returned.
        /// </summary>
        internal bool DeleteServerTemplate(string itemGuid, string itemHrid)
        {
            if (string.IsNullOrEmpty(itemGuid) || string.IsNullOrEmpty(itemHrid))
            {
                return false;
            }

            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return false;
            }

            const bool keepGuids = true;
            var designData = GlobalVars.EDesignData;
            designData.DeleteComponents(keepGuids, vault.GetVaultGUID(), (IWideStrings)Common.Utils.ToWideStrings(new List<string> { itemGuid }), (IWideStrings)Common.Utils.ToWideStrings(new List<string> { itemHrid }));
            return true;
        }

        /// <summary>
        /// Returns an empty list when no vault is logged in; otherwise it returns every life cycle
        /// state the vault reports.
        /// </summary>
        internal List<Rt_EDMS.IULB_LifeCycleState> GetLifeCycleStates()
        {
            var vault = Common.Utils.GetLoggedinVault();
            if (vault == null)
            {
                return new List<Rt_EDMS.IULB_LifeCycleState>();
            }

            var flags = new Rt_EDMS.TEDMS_VaultFlags(new Rt_EDMS.TEDMS_VaultFlag[1]);
            var lifeCycleData = vault.GetAllLifeCycleStates(flags, null, null);
            return lifeCycleData.GetLifeCycleStates().GetEnumerable<Rt_EDMS.IULB_LifeCycleState>().ToList();
        }
    }
}
