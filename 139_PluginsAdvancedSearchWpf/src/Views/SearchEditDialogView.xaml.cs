namespace Plugins.AdvancedSearch.Wpf.Views
{
    /// <summary>The dialog that creates or edits a saved search.</summary>
    public partial class SearchEditDialogView
    {
        public SearchEditDialogView()
        {
            InitializeComponent();
        }
    }
}
