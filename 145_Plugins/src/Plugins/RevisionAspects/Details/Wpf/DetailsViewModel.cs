/*
 * Lists the data files released for one item revision and lets the user open or download them.
 * SetState passes the vault, item and revision to the base, then LoadFiles asks the vault helper
 * for the revision's files through an async callback. OnRecieveDataFiles fills DataReleased from
 * the result and recomputes TotalFiles. Both commands are enabled only while DataReleased has
 * entries. Downloading asks for a destination folder, sums the documents each selected record
 * writes, and reports success or an error.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using DXP;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Wpf.ViewModels;
using VaultExplorer.Common.Entities.SDK;
using System.ComponentModel.Composition;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.RevisionAspects;
using VaultExplorer.Common.Wpf.Utils;

namespace Plugins.RevisionAspects.Details.Wpf
{
    public sealed class DetailsViewModel : RevisionAspectViewModelBase
    {
        /// <summary>
        /// One file type is used for the request, for opening and for downloading, so all three
        /// handle the same kind of file.
        /// </summary>
        private const TULB_ReleasedFileType ReleasedFileType = TULB_ReleasedFileType.ConnectedPdfFileType;
        private int totalFiles;

        [Import]
        private IUserInteractionService userInteractionService;
        [Import]
        private IUiService uiService;

        /// <summary>
        /// Kept so the next LoadFiles can detach this handler and stop results from an earlier
        /// callback from reaching OnRecieveDataFiles.
        /// </summary>
        private AsyncCallbackDXP callbackGetFolders;

        public ObservableCollection<EdmRecordWrapper> DataReleased { get; } = new ObservableCollection<EdmRecordWrapper>();

        public int TotalFiles
        {
            get
            {
                return totalFiles;
            }
            set
            {
                UnconditionalSet(ref totalFiles, value, nameof(TotalFiles));
            }
        }

        public DetailsViewModel()
        {
            OpenFileCommand = new RelayCommand<object>(OpenFile_Executed, CanExecuteFileCommand);
            DownloadFileCommand = new RelayCommand<object>(DownloadFile_Executed, CanExecuteFileCommand);
        }

        public override sealed string GetSummaryString()
        {
            var title = Properties.Resources.String_Details;

            if (Revision != null)
            {
                var hrid = Revision.GetHRID();
                // A blank HRID selects the no-files text and any other HRID selects the files-of
                // text, both formatted with the HRID.
                title = string.IsNullOrWhiteSpace(hrid) ? string.Format(Properties.Resources.String_NoFilesInRevision, hrid) : string.Format(Properties.Resources.String_FilesOf, hrid);
            }

            return title;
        }

        public override sealed void SetState(IEDMS_Vault argVault, IULB_Item argItem, IULB_ItemRevision argRevision)
        {
            // The base call runs first so that LoadFiles reads the new Vault and Revision.
            base.SetState(argVault, argItem, argRevision);
            LoadFiles();

            RevisionDetailsFrame?.SetOnSummaryFrame_UpdateAspectSummary(AspectName);
        }

        #region commands
        public ICommand OpenFileCommand { get; }
        public ICommand DownloadFileCommand { get; }

        private bool CanExecuteFileCommand(object parameters)
        {
            // The parameter is ignored, so both commands are enabled whenever at least one record
            // is loaded, whatever is selected.
            return DataReleased.Any();
        }

        private void OpenFile_Executed(object param)
        {
            // A list parameter means a multi-selection. Items in it that are not EdmRecordWrapper
            // are skipped, and the method returns without trying the single-item case.
            var fileItems = param as System.Collections.IList;
            if (fileItems != null)
            {
                var wrappers = fileItems.OfType<EdmRecordWrapper>();
                foreach (var file in wrappers)
                {
                    Open(file);
                }
                return;
            }

            var singleFile = param as EdmRecordWrapper;
            if (singleFile != null)
            {
                Open(singleFile);
            }
        }

        private void Open(EdmRecordWrapper file)
        {
            file.Open(Vault, Revision, ReleasedFileType);
        }

        private void DownloadFile_Executed(object items)
        {
            string unpackFolder = string.Empty;

            var fileWrappers = items as System.Collections.IList;

            // Only a list parameter is accepted. Cancelling the folder dialog also ends the
            // command before anything is downloaded.
            if (fileWrappers == null || !userInteractionService.SelectFolderSafe(VaultExplorer.Common.Properties.Resources.Title_ChooseDestinationFolder, out unpackFolder))
            {
                return;
            }

            EdmRecordWrapper[] enums = fileWrappers.OfType<EdmRecordWrapper>().ToArray();
            if (enums.Length == 0)
            {
                return;
            }

            // Count the downloaded documents (files).
            int downloadedDocuments = 0;
            foreach (var selected in enums)
            {
                // Each Download returns how many documents it wrote, and these counts are summed.
                downloadedDocuments += selected.Download(unpackFolder, Vault, Revision, ReleasedFileType);
            }

            // Count all the documents (files).
            int allDocuments = enums.Sum(edmRecord => GetItemsCount<FileWrapper>(edmRecord));

            if (downloadedDocuments > 0)
            {
                // notAll is true when fewer documents were written than counted; for example, 3
                // written out of 5 counted.
                bool notAll = !(allDocuments == downloadedDocuments);
                // The dialog is shown a path made of the chosen folder plus the revision's HRID.
                unpackFolder = System.IO.Path.Combine(unpackFolder, Revision.GetHRID());
                userInteractionService.InvokedWithoutPathTooLongException(() => { uiService.ShowDocumentsDownloadedDialog(unpackFolder, notAll); }, true);
            }
            // Show an error only if there are indeed documents for the requested revision, but none of them were exported.
            else if (allDocuments > 0)
            {
                userInteractionService.ShowErrorMessage(VaultExplorer.Common.RevisionAspects.Properties.Resources.ErrorMsg_NoDocumentsDownloaded);
            }
        }
        #endregion

        private int GetItemsCount<T>(EdmRecordWrapper edmRecord) where T : EdmRecordWrapper
        {
            // A record counts itself when it is a T and adds whatever CalculateChildrenByType
            // returns. A folder record holding three files gives 0 + 3 = 3.
            var appendSelf = edmRecord is T ? 1 : 0;
            return appendSelf + edmRecord.CalculateChildrenByType<T>();
        }

        private int GetFolderFilesCount()
        {
            // Sums over the top-level records, so files nested under folders are counted through
            // GetItemsCount.
            return DataReleased.Sum(edmRecord => GetItemsCount<FileWrapper>(edmRecord));
        }

        private void LoadFiles()
        {
            // The old handler is detached before the null check, so even a null Revision stops the
            // earlier request from updating the list.
            if (callbackGetFolders != null)
            {
                callbackGetFolders.OnRecieveResult -= OnRecieveDataFiles;
            }
            if (Revision == null)
            {
                return;
            }

            callbackGetFolders = new AsyncCallbackDXP();
            callbackGetFolders.OnRecieveResult += OnRecieveDataFiles;

            var fileTypeSet = new TULB_ReleasedFileTypeSet(ReleasedFileType);
            IEDMS_VaultHelper.GetDataFilesForItemRevision(Vault, Revision.GetGUID(), fileTypeSet, new TEDMS_VaultFlagSet(), callbackGetFolders, null);
        }

        private void OnRecieveDataFiles(object sender, AsyncCallbackEventArgs e)
        {
            // If the result is not an IULB_DataFoldersResult, this cast throws
            // InvalidCastException.
            var result = (IULB_DataFoldersResult)e.Result;
            DataReleased.LoadFromFolderResult(result, ReleasedFileType);
            // TotalFiles is recomputed only after the list is reloaded, so the count always
            // matches the new records.
            TotalFiles = GetFolderFilesCount();
        }
    }
}
