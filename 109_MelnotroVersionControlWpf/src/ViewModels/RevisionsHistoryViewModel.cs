/*
 * Shows the version-control revisions of the current file and reloads them on document
 * notifications and revision-change calls. HandleNotification turns document codes into Refresh
 * calls. Refresh looks up the file's VCS project through the project command handler, stores it
 * with FocusProject and clears RevisionsHistoryItems when the file, its existence or the project
 * no longer fit. It then has the revisions service fill the list. isRefreshStarted is set while
 * Refresh runs, so RevisionsChanged does not fill the list again meanwhile, and the open and
 * compare commands pass the stored project and selected revisions to the service.
 */
using Melnotro.Controls.Wpf;
// using Melnotro.Dxp.Interfaces.NotificationHandler; -- declared nowhere and nothing of it is used
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.InversionOfControl;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class RevisionsHistoryViewModel : IRevisionsHistoryViewModel, IContextMenuHandler, INotificationHandler
    {
        /// <summary>
        /// Notification codes compared with GetCode in HandleNotification.
        /// </summary>
        private const int SERVER_DOCUMENT_OPENED = 3;
        private const int SERVER_DOCUMENT_VIEW_FOCUSED = 10;
        private const int SERVER_DOCUMENT_SAVE_COMPLETED = 11;

        private readonly IClient client;
        private readonly IRevisionsHistoryService revisionsService;
        private readonly IVcsProjectCommandHandler vcsProjectCommandHandler;
        private readonly IFileSystemService fileSystemService;

        /// <summary>
        /// Set through FocusProject on each accepted Refresh; when it is null, Refresh leaves the
        /// list empty.
        /// </summary>
        private IVcsProject currentVcsProject;
        /// <summary>
        /// True only while Refresh runs; the finally block resets it even after the early return or
        /// an exception.
        /// </summary>
        private bool isRefreshStarted;

        public string CurrentFileName { get; private set; }

        public ObservableCollection<RevisionsHistoryItem> RevisionsHistoryItems { get; } = new ObservableCollection<RevisionsHistoryItem>();
        public ObservableCollection<RevisionsHistoryItem> SelectedRevisionsItems { get; } = new ObservableCollection<RevisionsHistoryItem>();

        public ICommand CompareCommand { get; }
        public ICommand OpenRevisionCommand { get; }

        public RevisionsHistoryViewModel(IClient client, IRevisionsHistoryService revisionsService, IVcsProjectCommandHandler vcsProjectCommandHandler, IFileSystemService fileSystemService)
        {
            this.client = client;
            this.revisionsService = revisionsService;
            this.vcsProjectCommandHandler = vcsProjectCommandHandler;
            this.fileSystemService = fileSystemService;


            CompareCommand = new RelayCommand<bool?>(CompareCommandExecute, CanCompareRevision);
            OpenRevisionCommand = new RelayCommand<object>(OpenRevisionCommandExecute, CanOpenRevision);
        }

        private bool CanOpenRevision(object obj)
        {
            return SelectedRevisionsItems.Count == 1;
        }

        private void OpenRevisionCommandExecute(object obj)
        {
            // Guards the indexer in case the command runs with nothing selected.
            if (SelectedRevisionsItems.Count > 0)
                revisionsService.OpenRevision(currentVcsProject, SelectedRevisionsItems[0]);
        }

        private bool CanCompareRevision(bool? usePCBCopperDifference)
        {
            return SelectedRevisionsItems.Count == 2;
        }

        private void CompareCommandExecute(bool? usePCBCopperDifference)
        {
            // Revisions go to the service in selection order together with the stored project; a
            // null flag becomes false.
            revisionsService.Compare(currentVcsProject, SelectedRevisionsItems[0], SelectedRevisionsItems[1], usePCBCopperDifference.GetValueOrDefault());
        }

        public void ShowContexMenu(object sender, ExecutedRoutedEventArgs e)
        {
            client.GetGUIManager().ShowTreeAsPopup("MNStorageExplorer_RevisionsMenu");
        }

        public void HandleNotification(INotification argNotification)
        {
            // Notifications that are not document notifications are ignored.
            var documentNotification = argNotification as IDocumentNotification;
            if (documentNotification != null)
            {
                var notificationCode = documentNotification.GetCode();

                switch (notificationCode)
                {
                    // Opening a document switches the view to that document's file, whatever was
                    // shown before.
                    case SERVER_DOCUMENT_OPENED:
                        Refresh(documentNotification.GetServerDocument().GetFileName());
                        break;
                    case SERVER_DOCUMENT_VIEW_FOCUSED:
                    case SERVER_DOCUMENT_SAVE_COMPLETED:
                        // Focus and save reload only when they concern the file already shown.
                        // This name comparison is case-sensitive, unlike the one in Refresh.
                        if (documentNotification.GetServerDocument().GetFileName().Equals(CurrentFileName))
                        {
                            Refresh(CurrentFileName);
                        }

                        break;
                }
            }
        }

        public void Refresh(string fileName)
        {
            isRefreshStarted = true;
            try
            {
                // A non-empty relative path returns at once and keeps CurrentFileName and the
                // list; the finally block still clears isRefreshStarted.
                if (!System.IO.Path.IsPathRooted(fileName) && !string.IsNullOrEmpty(fileName))
                    return;

                // Kept to tell whether this Refresh switches to another file.
                var lastFileName = CurrentFileName;
                CurrentFileName = fileName;

                var vcsProject = vcsProjectCommandHandler.GetVcsProjectFromPath(CurrentFileName);
                FocusProject(vcsProject);

                // Clears when the file is missing, when the name differs from the previous one
                // ignoring case, or when no project is known. Refreshing the same existing file in
                // a known project leaves the old items in the collection handed to FillRevisions.
                if (!fileSystemService.IsFileExists(CurrentFileName) || !string.Equals(lastFileName, CurrentFileName, StringComparison.OrdinalIgnoreCase)||currentVcsProject == null)
                {
                    RevisionsHistoryItems.Clear();
                }

                if (currentVcsProject == null) return;

                if (fileSystemService.IsFileExists(CurrentFileName))
                    revisionsService.FillRevisions(currentVcsProject, CurrentFileName, RevisionsHistoryItems);
            }
            finally
            {
                isRefreshStarted = false;
            }
        }

        public void RevisionsChanged(string[] fileNames)
        {
            // Skipped while Refresh runs so that call does not fill the list a second time.
            if (isRefreshStarted)
                return;
            // Only the current file is reloaded: for names {a, b} with CurrentFileName b, b is
            // filled, and if none matches, nothing happens. Unlike Refresh, the list is not
            // cleared first and the stored project is used as it is.
            var fileNameForReload = System.Linq.Enumerable.FirstOrDefault(fileNames, x => x.Equals(CurrentFileName));
            if (!string.IsNullOrEmpty(fileNameForReload) && fileSystemService.IsFileExists(fileNameForReload))
                revisionsService.FillRevisions(currentVcsProject, fileNameForReload, RevisionsHistoryItems);
        }

        public void FocusProject(IVcsProject vcsProject)
        {
            // Only stores the project; the list is not reloaded until the next Refresh.
            currentVcsProject = vcsProject;
        }
    }
}
