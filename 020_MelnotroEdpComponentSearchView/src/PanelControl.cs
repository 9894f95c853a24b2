using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Melnotro.Edp.ComponentSearch.Interfaces.Utils;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.Views;

namespace Melnotro.Edp.ComponentSearch.View
{
    /// <summary>
    /// The form the host docks as the Components panel. Its view model starts with the panel
    /// (Initialize); the WPF content is made when the form is first shown.
    /// </summary>
    public class PanelControl : DXP.ServerPanelForm
    {
        private readonly ViewContainer viewContainer;
        private readonly bool isEditorsLicense;
        private ComponentSearchViewModel viewModel;
        private Control host;
        private Task initialization;

        public PanelControl(ViewContainer viewContainer, bool isEditorsLicense)
        {
            this.viewContainer = viewContainer;
            this.isEditorsLicense = isEditorsLicense;
        }

        public ComponentSearchPanelView ServerView { get; private set; }

        public ComponentSearchViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = viewContainer.Resolve<ComponentSearchViewModel>();
                    viewModel?.SetIsEditorsLicense(isEditorsLicense);
                }

                return viewModel;
            }
        }

        public bool IsInitialized => initialization != null;

        public void SetServerView(ComponentSearchPanelView view)
        {
            ServerView = view;
        }

        /// <summary>
        /// Reads the server connection and builds the sources.
        /// </summary>
        public void Initialize()
        {
            InitializeAsync().FireAndForget();
        }

        /// <summary>
        /// The initialization runs once; later callers wait for the same one.
        /// </summary>
        private Task InitializeAsync()
        {
            return initialization ?? (initialization = ViewModel.InitializeAsync());
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            ShowContent();
        }

        private void ShowContent()
        {
            if (host != null)
            {
                return;
            }

            host = new ElementHost { Dock = DockStyle.Fill, Child = new ComponentSearchControl { DataContext = ViewModel } };
            Controls.Add(host);
        }

        /// <summary>
        /// Searches the text (the parameters of the SearchComponent command) in the selected
        /// category.
        /// </summary>
        public void Search(string text)
        {
            SearchAsync(text).FireAndForget();
        }

        public async Task SearchAsync(string text)
        {
            await InitializeAsync().ConfigureAwait(true);
            await ViewModel.SearchAsync(text).ConfigureAwait(true);
        }

        public void LoadOptions()
        {
            ViewModel.SearchSourcesViewModel.UpdateSources();
        }

        public void SaveOptions()
        {
            ViewModel.SaveSettings();
        }

        public void UnloadContent()
        {
            if (host == null)
            {
                return;
            }

            Controls.Remove(host);
            host.Dispose();
            host = null;
        }

        public void UpdateUnmanagedLibraries()
        {
            ViewModel.UpdateUnmanagedLibraries();
        }

        public void ActiveDocumentTypeChanged()
        {
            ViewModel.CurrentCategoryContext?.RaiseActiveDocumentTypeChanged();
        }

        public void RefreshContent()
        {
            ViewModel.RefreshContent().FireAndForget();
        }

        public Task RefreshAllContent()
        {
            return ViewModel.RefreshContent(true);
        }

        public Task RefreshLocalLibraryContent(string filePath)
        {
            return ViewModel.RefreshLocalLibraryContentAsync(filePath);
        }

        public void OnServerFolderUpdated(string folderGuid)
        {
            ViewModel.OnServerFoldersUpdated(new[] { folderGuid });
            RefreshContent();
        }

        public void UpdateServerConnection()
        {
            ViewModel.UpdateServerConnection();
        }

        public void UpdateLibraries(bool refreshData)
        {
            ViewModel.UpdateLibrariesAsync(refreshData).FireAndForget();
        }

        public void StartPreloadCategories()
        {
            ViewModel.PreloadCategoriesAsync().FireAndForget();
        }

        public void UpdateAspectsAvailability()
        {
            ViewModel.UpdateAspectsAvailability();
        }
    }
}
