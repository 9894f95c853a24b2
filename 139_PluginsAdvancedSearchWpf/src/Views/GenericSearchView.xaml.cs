namespace Plugins.AdvancedSearch.Wpf.Views
{
    /// <summary>The search tab: saved searches on the left, the results pane on the right.</summary>
    public partial class GenericSearchView
    {
        public GenericSearchView()
        {
            InitializeComponent();
        }
    }
}
