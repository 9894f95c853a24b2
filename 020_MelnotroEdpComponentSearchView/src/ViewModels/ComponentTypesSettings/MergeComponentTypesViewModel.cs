/*
 * Holds the categories chosen for a merge and the one selected among them. It also exposes a text
 * listing the categories that will be merged into the selected one. When a single source name is
 * given, that name replaces the computed list. Changing the selection raises a change notification
 * for that text as well as for the selection.
 */
using Melnotro.Controls.Wpf;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings
{
    public class MergeComponentTypesViewModel : NotifyPropertyChangedBase
    {
        private readonly string singleSourceCategoryName;
        private SettingsCategoryViewModel selectedCategory;

        public ObservableCollectionEx<SettingsCategoryViewModel> CategoriesToMerge { get; }

        public SettingsCategoryViewModel SelectedCategory
        {
            get => selectedCategory;
            set
            {
                Set(ref selectedCategory, value);
                // ComponentTypesToMergeNames depends on the selection, so bindings to it have to
                // be told to refresh.
                OnPropertyChanged(nameof(ComponentTypesToMergeNames));
            }
        }

        /// <summary>
        /// For example, with A, B and C where B is selected, this yields "A, C". A non-null
        /// singleSourceCategoryName is returned unchanged whatever the selection.
        /// </summary>
        public string ComponentTypesToMergeNames => singleSourceCategoryName ??
                                                    string.Join(", ", CategoriesToMerge.Where(c => c != SelectedCategory)
                                                        .Select(c => c.DisplayValue));

        public MergeComponentTypesViewModel(IList<SettingsCategoryViewModel> categoriesToMerge, string singleSourceCategoryName = null)
        {
            this.singleSourceCategoryName = singleSourceCategoryName;
            CategoriesToMerge = new ObservableCollectionEx<SettingsCategoryViewModel>(categoriesToMerge);
            // The first category starts as the merge target, or null when the list is empty.
            SelectedCategory = CategoriesToMerge.Any() ? CategoriesToMerge.First() : null;
        }
    }
}
