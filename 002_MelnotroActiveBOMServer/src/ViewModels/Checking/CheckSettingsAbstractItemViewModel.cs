/*
 * Holds an initially empty observable list of check setting rows for a node in the BOM check
 * settings tree.
 */
using System.Collections.ObjectModel;
using Melnotro.ActiveBOM.Server.Common;

namespace Melnotro.ActiveBOM.Server.ViewModels.Checking
{
    public class CheckSettingsAbstractItemViewModel : ViewModelBase
    {
        public CheckSettingsAbstractItemViewModel()
        {
            Items = new ObservableCollection<CheckSettingsItemViewModel>();
        }

        public ObservableCollection<CheckSettingsItemViewModel> Items { get; }
    }
}
