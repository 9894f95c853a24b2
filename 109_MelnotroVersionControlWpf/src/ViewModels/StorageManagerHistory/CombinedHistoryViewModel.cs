/*
 * Backs a timeline that combines the history entries of one document file. Refresh makes a file
 * current, clears the list when the file changed or is missing, and has the history service fill
 * HistoryItems. Document notifications and revision-change callbacks lead back into the same path
 * for the current file. Commands act on SelectedHistoryItems, enable themselves from the count and
 * HistoryType of the selection, and hand the work to the history service, refreshing afterwards
 * for label and delete. The isRefreshStarted flag makes RevisionsChanged do nothing while a
 * Refresh is running.
 */
using Melnotro.VersionControl.Wpf.Properties;
using RT_ClientServerInterface;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Wpf.ViewModels.StorageManagerHistory
{
    #region HistoryViewModel
    public class CombinedHistoryViewModel : global::Melnotro.Controls.Wpf.NotifyPropertyChangedBase,
                                            ICombinedHistoryViewModel,
                                            IContextMenuHandler,
                                            INotificationHandler,
                                            ICombinedCommandProxyHandler
    {
        /// <summary>
        /// Document notification codes handled by HandleNotification; any other code is ignored.
        /// </summary>
        private const int ViewDocumentNotificationCode = 3;
        private const int FirstSaveNotificationCode = 10;
        private const int LastSaveNotificationCode = 11;

        private readonly IClient client;
        readonly ICombinedHistoryService combinedHistoryService;
        readonly IFileSystemService fileSystemService;
        /// <summary>
        /// True only while Refresh runs. It is reset in Refresh's finally block, even when Refresh
        /// returns early or throws.
        /// </summary>
        private bool isRefreshStarted;

        public ICommand CompareCommand { get; private set; }
        public ICommand OpenVersionCommand { get; private set; }
        public ICommand LocalRevertCommand { get; private set; }
        public ICommand DeleteVersionCommand { get; private set; }
        public ICommand LabelVersionCommand { get; private set; }
        private string timeLineForCaption = Resources.Caption_TimeLineFor;
        public string TimeLineForCaption
        {
            get { return timeLineForCaption; }
            set { Set(ref timeLineForCaption, value); }
        }

        public ObservableCollection<
            ICombinedHistoryItemWrapper<HistoryItemBase>> HistoryItems
        { get; private set; }=
            new ObservableCollection<
            ICombinedHistoryItemWrapper<HistoryItemBase>>();

        public ObservableCollection<
            ICombinedHistoryItemWrapper<HistoryItemBase>> SelectedHistoryItems
        { get; private set; }=
            new ObservableCollection<
            ICombinedHistoryItemWrapper<HistoryItemBase>>();

        /// <summary>
        /// A plain property with no change notification. Its value is read at each FillHistory
        /// call, so a change shows up on the next refresh.
        /// </summary>
        public bool ShowAutobackups
        {
            get;
            set;
        }

        public CombinedHistoryViewModel(IClient client, 
            ICombinedHistoryService combinedHistoryService,
            IFileSystemService fileSystemService)
        {
            this.client = client;
            this.combinedHistoryService = combinedHistoryService;
            this.fileSystemService = fileSystemService;

            CompareCommand = new RelayCommand<bool?>(CompareCommandExecute, CanCompare);
            OpenVersionCommand = new RelayCommand<object>(OpenVersionCommandExecute, CanOpenVersion);
            LocalRevertCommand = new RelayCommand<object>(LocalRevertCommandExecute, CanLocalRevert);
            DeleteVersionCommand = new RelayCommand<object>(DeleteVersionCommandExecute, CanDeleteVersion);
            LabelVersionCommand = new RelayCommand<object>(LabelVersionCommandExecute, CanLabelVersion);
        }

        private bool CanLabelVersion(object obj)
        {
            // Enabled only when exactly one Revision entry is selected.
            return SingleHistoryItemSelectedOfType(HistoryType.Revision);
        }

        private void LabelVersionCommandExecute(object obj)
        {
            // A failed or declined label leaves the list as it is; only success triggers a
            // refresh.
            if (!combinedHistoryService.TryLabelVersion(SelectedHistoryItems[0]))
                return;

            Refresh(CurrentFileName);
        }

        private bool CanDeleteVersion(object obj)
        {
            // Needs at least one selected entry, all of them Revision entries; a single entry of
            // another type in the selection disables it.
            return SelectedHistoryItems.Count != 0 &&
                   SelectedHistoryItems.All(x => x.HistoryType == HistoryType.Revision);
        }

        private void DeleteVersionCommandExecute(object obj)
        {
            combinedHistoryService.DeleteVersion(SelectedHistoryItems);
            Refresh(CurrentFileName);
        }

        private bool CanLocalRevert(object obj)
        {
            // With inverted set, this is true for exactly one selected entry of any type except
            // Autobackup. For example, one Revision entry gives false XOR true, which is true.
            return SingleHistoryItemSelectedOfType(HistoryType.Autobackup, true);
        }

        private void LocalRevertCommandExecute(object obj)
        {
            // No refresh follows; the list is refilled only by later notifications or callbacks.
            combinedHistoryService.LocalRevert(CurrentFileName, SelectedHistoryItems[0]);
        }

        private bool CanOpenVersion(object obj)
        {
            return SingleHistoryItemSelectedOfType(HistoryType.Autobackup, true);
        }

        private void OpenVersionCommandExecute(object obj)
        {
            // Guards against an empty selection even though CanOpenVersion already requires one
            // entry.
            if (SelectedHistoryItems.Count>0)
                combinedHistoryService.OpenVersion(CurrentFileName, SelectedHistoryItems[0]);
        }

        private bool CanCompare(bool? usePCBCopperDifference)
        {
            // Enabled only with exactly two selected entries, whatever their types.
            return SelectedHistoryItems.Count == 2;
        }

        private void CompareCommandExecute(bool? usePCBCopperDifference)
        {
            // The entries are passed in selection order, and a null copper-difference flag becomes
            // false.
            combinedHistoryService.Compare(CurrentFileName, SelectedHistoryItems[0],
                SelectedHistoryItems[1], usePCBCopperDifference.GetValueOrDefault());
        }

        public void ShowContexMenu(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Ignores the sender and event arguments and shows the named menu tree as a popup
            // through the client's GUI manager.
            client.GetGUIManager()
                .ShowTreeAsPopup("MNStorageExplorer_HistoryMenu");
        }

        private bool SingleHistoryItemSelectedOfType(HistoryType type, bool inverted= false)
        {
            // XOR with inverted flips the type test: false requires the given type, true requires
            // any other type.
            return SelectedHistoryItems.Count==1 &&
                   (SelectedHistoryItems.First().HistoryType == type) ^ inverted;
        }

        public void HandleNotification(INotification argNotification)
        {
            // Notifications that are not document notifications are ignored.
            IDocumentNotification notification = argNotification as IDocumentNotification;
            if (notification != null)
            {
                int notificationCode = notification.GetCode();
                switch (notificationCode)
                {
                    case ViewDocumentNotificationCode:
                        // Switches the timeline to the viewed document, even when it is a
                        // different file.
                        Refresh(notification.GetServerDocument().GetFileName());
                        break;
                    case FirstSaveNotificationCode:
                    case LastSaveNotificationCode:
                        // Save notifications refresh only the current file. This comparison is
                        // case-sensitive, unlike the one in Refresh.
                        if (notification.GetServerDocument().GetFileName().Equals(CurrentFileName))
                        {
                            Refresh(CurrentFileName);
                        }
                        break;
                }
            }
        }

        public string CurrentFileName { get; private set; }

        public void Refresh(string fileName)
        {
            isRefreshStarted = true;

            try
            {
                // A relative, non-empty name is ignored and keeps the current file; a rooted name
                // or an empty one is accepted.
                if (!Path.IsPathRooted(fileName) && 
                    !String.IsNullOrEmpty(fileName))
                    return;

                string prevFileName = CurrentFileName;
                CurrentFileName = fileName;

                // The list is emptied when the file no longer exists or the name differs ignoring
                // case. For example, going from C:\doc.txt to c:\DOC.TXT keeps the existing items
                // and hands that same collection to FillHistory.
                if (!fileSystemService.IsFileExists(CurrentFileName) ||
                    !string.Equals(prevFileName, CurrentFileName, StringComparison.OrdinalIgnoreCase))
                {
                    Clear();
                }

                if (fileSystemService.IsFileExists(CurrentFileName))
                {
                    combinedHistoryService.FillHistory(CurrentFileName, HistoryItems,
                        ShowAutobackups);
                    // The caption becomes the resource text, a space, and the file name from the
                    // file system service.
                    TimeLineForCaption = Resources.Caption_TimeLineFor + " " +
                                fileSystemService.GetFileName(CurrentFileName);
                }
                else
                {
                    // Without an existing file, the caption drops back to the bare resource text.
                    TimeLineForCaption = Resources.Caption_TimeLineFor;
                }
            }
            finally
            {
                isRefreshStarted = false;
            }
        }

        public void RevisionsChanged(string[] fileNames)
        {
            // Drops callbacks that arrive while a Refresh is in progress, so such a refresh does
            // not refill the list a second time.
            if (isRefreshStarted)
                return;
            // Matches the current file by exact, case-sensitive equality; only the first match is
            // used.
            string fileName = fileNames.FirstOrDefault(x => x.Equals(CurrentFileName));
            if (!String.IsNullOrEmpty(fileName) && 
                fileSystemService.IsFileExists(fileName))
            {
                // There is no Clear here: the service receives the current collection as it
                // stands.
                combinedHistoryService.FillHistory(fileName, HistoryItems, ShowAutobackups);
            }
        }

        public void Clear()
        {
            HistoryItems.Clear();
        }
    }
    #endregion HistoryViewModel
}
