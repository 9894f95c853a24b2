/*
 * Loads folder descriptions from the provider supplied by the base class, converts each one into a
 * server sub-category on a background task, and then replaces the contents of Categories on the
 * application dispatcher. The constructor starts this load without awaiting it, so Categories
 * keeps its earlier contents until the load finishes. Every category name passes validation.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using Melnotro.Edp.ComponentSearch.View.Utils.Settings;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings
{
    public class ImportFromFoldersViewModel : BaseComponentTypesViewModel
    {
        public ImportFromFoldersViewModel(IAfsConnectionsProvider connectionsProvider, IComponentSettingsServerInteractionFactory componentSettingsServerInteractionFactory)
            : base(connectionsProvider, componentSettingsServerInteractionFactory)
        {
            // InitAsync runs until its first await and then returns, so construction finishes
            // before the folders arrive.
            InitAsync();
        }

        private async void InitAsync()
        {
            var foldersList = await LoadFolders();

            // CreateServerSubCategory runs inside Task.Run, so building many sub-categories does
            // not tie up the calling thread.
            var folders = await Task.Run(() => foldersList
                .Select(c => SettingsCategoryCreator.CreateServerSubCategory(c, ValidateCategoryTypeName))
                .ToList());

            // Clear and AddRange run together in one dispatcher call, so the collection is
            // replaced in a single step on the UI thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Categories.Clear();
                Categories.AddRange(folders);
            });
        }

        private async Task<CategoryTagInfo[]> LoadFolders()
        {
            var provider = GetProvider();

            // When GetProvider returns null, an empty array comes back, and Categories ends up
            // cleared with nothing added.
            return provider == null
                ? new CategoryTagInfo[] { }
                : await Task.Run(() => provider.GetAllFolders());
        }

        /// <summary>
        /// Always returns true with an empty message, so no folder-based category is ever rejected.
        /// </summary>
        private bool ValidateCategoryTypeName(SettingsCategoryViewModel componentTypeValue, out string errorMessage)
        {
            errorMessage = string.Empty;

            return true;
        }
    }
}
