using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using LibraryMigrator.Server.ViewModels.Interfaces;

namespace LibraryMigrator.Server.Core
{
    /// <summary>
    /// Keeps a tree's selection across a rebuild of its items.
    /// </summary>
    public static class TreeSelectionHelper
    {
        /// <summary>
        /// The previously selected items that the rebuilt tree still has (found by equality) are
        /// selected again, as the new tree's objects; if none is left, the first item is selected.
        /// </summary>
        public static void RestoreOrSelectFirst<T>(ObservableCollectionEx<T> selectedItems, IList<T> items) where T : ITreeItemViewModel<T>
        {
            var allItems = Flatten(items).ToList();
            var restored = selectedItems.Select(selected => allItems.FirstOrDefault(item => item.Equals(selected))).Where(item => item != null).ToList();
            if (!restored.Any() && items.Any())
            {
                restored.Add(items.First());
            }

            allItems.ForEach(item => item.IsSelected = restored.Contains(item));
            selectedItems.ReplaceAllSuppressChangeEvents(restored);
        }

        private static IEnumerable<T> Flatten<T>(IEnumerable<T> items) where T : ITreeItemViewModel<T>
        {
            return items.SelectMany(item => new[] { item }.Concat(Flatten(item.Children)));
        }
    }
}
