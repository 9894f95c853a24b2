using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.Controls.Wpf;
using Plugins.RevisionAspects.BaseDetails.Wpf.Common;
using VaultExplorer.Common.Wpf.Commands;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed
{
    // The view model's construction: its columns, rows, commands and the
    // where-used manager whose notifications it shows.
    public sealed partial class WhereUsedViewModel
    {
        public WhereUsedViewModel()
        {
            expandedItemsGuids = new List<string>();
            ColumnVisibility = GetCommonColumnsCaptions().ToDictionary(c => c.FieldName);
            LastFetchedItems = new ObservableCollectionEx<ItemWrapper>();
            SelectedItems = new ObservableCollection<ItemWrapper>();
            ContextMenuCommand = new GridEventCommand(ContextMenuExecute);
            LoadNextPageCommand = new RelayCommand(DoLoadNextPage);
            NavigateToCommand = new RelayCommand(DoNavigateTo);

            modelManager = new WhereUsedManager();
            modelManager.OnLoadStart += HandleManagerOnLoadStart;
            modelManager.OnLoadStartNotification += HandleManagerOnLoadStartNotification;
            modelManager.OnLoadFinished += HandleManagerOnLoadFinished;
            modelManager.OnLoadFinishNotification += HandleManagerOnLoadFinishNotification;
            modelManager.OnDataFailedToRetrieveData += HandleManagerOnFailedToDataRetrieve;
        }
    }
}
