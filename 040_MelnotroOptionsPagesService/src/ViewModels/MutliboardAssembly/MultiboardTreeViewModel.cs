using System.Collections.Generic;
using Melnotro.Controls.Wpf;

namespace Melnotro.OptionsPages.Service.ViewModels.MutliboardAssembly
{
    /// <summary>
    /// The multi-board assembly tree, built from a flat sequence in which every parent comes before
    /// its children; an item whose parent is not found is a root.
    /// </summary>
    public class MultiboardTreeViewModel : NotifyPropertyChangedBase
    {
        public MultiboardTreeViewModel(IEnumerable<IMultiboardAssemblyTreeItemViewModel> items)
        {
            var itemsById = new Dictionary<string, IMultiboardAssemblyTreeItemViewModel>();
            foreach (var item in items)
            {
                if (!string.IsNullOrEmpty(item.ParentId) && itemsById.TryGetValue(item.ParentId, out var parent))
                {
                    parent.Children.Add(item);
                }
                else
                {
                    Items.Add(item);
                }
                itemsById[item.Id] = item;
            }
        }

        public ObservableItemsCollection<IMultiboardAssemblyTreeItemViewModel> Items { get; } = new ObservableItemsCollection<IMultiboardAssemblyTreeItemViewModel>();
    }
}
