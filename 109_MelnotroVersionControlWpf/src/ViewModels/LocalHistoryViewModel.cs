/*
 * Keeps the local history list for one file and the commands that act on the entries the user has
 * selected. Refresh clears AllHistoryItems and has the local history service refill it for
 * CurrentFileName. It then selects again the entries whose Index matches the earlier selection.
 * The command predicates check only SelectedHistoryItems and AllHistoryItems, and each execute
 * passes the selected entries to the service. Labelling and deleting then call Refresh so the list
 * shows the change.
 */
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
// using Melnotro.Dxp.Interfaces.NotificationHandler; -- declared nowhere and nothing of it is used

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class LocalHistoryViewModel : ILocalHistoryViewModel, IContextMenuHandler, ICombinedCommandProxyHandler
    {
        private readonly IClient client;
        private readonly ILocalHistoryService localHistoryService;
        private readonly IFileSystemService fileSystemService;

        public ICommand CompareCommand { get; }
        public ICommand OpenVersionCommand { get; }
        public ICommand LocalRevertCommand { get; }
        public ICommand DeleteVersionCommand { get; }
        public ICommand LabelVersionCommand { get; }

        public string CurrentFileName { get; set; }

        /// <summary>
        /// Both collections are created once and only changed in place, so anything bound to them
        /// keeps the same instance across refreshes.
        /// </summary>
        public ObservableCollection<LocalHistoryItem> AllHistoryItems { get; } = new ObservableCollection<LocalHistoryItem>();
        public ObservableCollection<LocalHistoryItem> SelectedHistoryItems { get; } = new ObservableCollection<LocalHistoryItem>();
        public bool AsDialog { get; set; }
        /// <summary>
        /// Passed to FillHistory on each Refresh, so a change only shows after the next Refresh.
        /// </summary>
        public bool ShowAutobackups { get; set; }

        public LocalHistoryViewModel(IClient client, ILocalHistoryService localHistoryService, IFileSystemService fileSystemService)
        {
            this.client = client;
            this.localHistoryService = localHistoryService;
            this.fileSystemService = fileSystemService;

            CompareCommand = new RelayCommand<bool?>(CompareCommandExecute, CanCompare);
            OpenVersionCommand = new RelayCommand<object>(OpenVersionCommandExecute, CanOpenVersion);
            LocalRevertCommand = new RelayCommand<object>(LocalRevertCommandExecute, CanLocalRevert);
            DeleteVersionCommand = new RelayCommand<object>(DeleteVersionCommandExecute, CanDeleteVersion);
            LabelVersionCommand = new RelayCommand<object>(LabelVersionCommandExecute, CanLabelVersion);
        }

        public void Refresh(string fileName)
        {
            // A non-empty relative path is ignored and leaves the list, selection and
            // CurrentFileName untouched. A null or empty name goes on, so the list is still
            // cleared.
            if (!System.IO.Path.IsPathRooted(fileName) && !string.IsNullOrEmpty(fileName))
                return;

            var previousSelection = SelectedHistoryItems.ToList();

            Clear();
            SelectedHistoryItems.Clear();

            CurrentFileName = fileName;

            // If the file is missing, both lists stay empty after the clears above.
            if (fileSystemService.IsFileExists(CurrentFileName))
            {
                localHistoryService.FillHistory(CurrentFileName, AllHistoryItems, ShowAutobackups);

                // The previous selection was copied before clearing, so it is matched here, after
                // FillHistory has refilled AllHistoryItems.
                foreach (var item in previousSelection)
                {
                    // Entries are matched by Index rather than by object, so an entry is found
                    // again even if the refilled list holds different objects. For example, an
                    // earlier selection with Index 2 and 5 selects whichever new entries carry
                    // those indexes, and indexes no longer present are dropped.
                    var sameItem = AllHistoryItems.FirstOrDefault(x => x.Index == item.Index);
                    if (sameItem != null && !SelectedHistoryItems.Contains(sameItem))
                        SelectedHistoryItems.Add(sameItem);
                }
            }
        }


        public void Clear()
        {
            AllHistoryItems.Clear();
        }

        public void ShowContexMenu(object sender, ExecutedRoutedEventArgs e)
        {
            if (!AsDialog)
                client.GetGUIManager().ShowTreeAsPopup("MNStorageExplorer_HistoryMenu");
        }

        private bool CanLabelVersion(object obj)
        {
            // Requires exactly one selection with a non-empty Identifier that is not the first
            // entry of AllHistoryItems. So with a one-entry list whose only item is selected, this
            // returns false.
            return SelectedHistoryItems.Count == 1 && AllHistoryItems.Count > 0 && !string.IsNullOrEmpty(SelectedHistoryItems.First().Identifier) && AllHistoryItems.First() != SelectedHistoryItems.First();
        }

        private void LabelVersionCommandExecute(object obj)
        {
            // The list is refreshed only when the service reports that the label was applied.
            if (!localHistoryService.TryLabelVersion(SelectedHistoryItems[0]))
                return;
            Refresh(CurrentFileName);
        }

        private bool CanDeleteVersion(object obj)
        {
            // False on an empty selection. Otherwise every selected entry must have an Index other
            // than -1, so selecting entries with Index 4 and -1 disables the command.
            return SelectedHistoryItems.Count == 0 ? false : SelectedHistoryItems.All(x => x.Index != -1);
        }

        private void DeleteVersionCommandExecute(object obj)
        {
            localHistoryService.DeleteVersion(SelectedHistoryItems);
            // Reloads so removed entries leave the list; the earlier selection is matched again by
            // Index and dropped where gone.
            Refresh(CurrentFileName);
        }

        private bool CanLocalRevert(object obj)
        {
            // Beyond a single selection, the service decides whether that entry can be reverted.
            return SelectedHistoryItems.Count == 1 && localHistoryService.CanLocalRevert(SelectedHistoryItems[0]);
        }

        private void LocalRevertCommandExecute(object obj)
        {
            // Guards the indexer below, which would throw on an empty selection.
            if (SelectedHistoryItems.Count == 0)
                return;
            localHistoryService.LocalRevert(SelectedHistoryItems[0]);
        }

        private bool CanOpenVersion(object obj)
        {
            // Same rule as labelling but without the Identifier check: one selection that is not
            // the first entry.
            return SelectedHistoryItems.Count == 1 && AllHistoryItems.Count > 0 && (AllHistoryItems.First() != SelectedHistoryItems.First());
        }

        private void OpenVersionCommandExecute(object obj)
        {
            localHistoryService.OpenVersion(SelectedHistoryItems[0]);
        }

        private bool CanCompare(bool? usePCBCopperDifference)
        {
            return SelectedHistoryItems.Count == 2;
        }

        private void CompareCommandExecute(bool? usePCBCopperDifference)
        {
            // The two entries go to the service in selection-list order; a null flag counts as
            // false.
            localHistoryService.Compare(SelectedHistoryItems[0], SelectedHistoryItems[1], usePCBCopperDifference.GetValueOrDefault());
        }
    }
}
