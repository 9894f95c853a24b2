using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Wpf.Commands;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Children
{
    // The view model's construction: its columns, rows, commands and the
    // dispatcher of the thread that builds it (the UI thread).
    public sealed partial class ChildrenViewModel
    {
        public ChildrenViewModel()
        {
            noVaultFlags = new global::DXP.TEDMS_VaultFlagSet();
            uiDispatcher = Dispatcher.CurrentDispatcher;
            Columns = GetCommonColumns().ToDictionary(c => c.FieldName);
            Nodes = new ObservableCollectionEx<ItemRevisionNode>();
            SelectedNodes = new ObservableCollection<ItemRevisionNode>();
            ShowPopupCommand = new GridEventCommand(DoShowPopup);
            NavigateToCommand = new RelayCommand(DoNavigateTo);
        }
    }
}
