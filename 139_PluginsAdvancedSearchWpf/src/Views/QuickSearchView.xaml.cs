using Plugins.AdvancedSearch.Wpf.ViewModels;

namespace Plugins.AdvancedSearch.Wpf.Views
{
    /// <summary>The quick search box of the search tab's header; without a view model it makes its own.</summary>
    public partial class QuickSearchView
    {
        public QuickSearchView(QuickSearchViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel ?? new QuickSearchViewModel();
            ViewModel.ViewContent = this;
            DataContext = ViewModel;
        }

        public QuickSearchViewModel ViewModel { get; }
    }
}
