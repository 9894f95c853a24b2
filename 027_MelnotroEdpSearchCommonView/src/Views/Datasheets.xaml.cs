/*
 * Code-behind for a datasheet list whose handlers defer to the DatasheetsViewModel in DataContext.
 * Hyperlink requests go to the model's navigate command when one is set and to UriUtils otherwise.
 * The grid's context menu opens only while the model's export operation is enabled.
 */
namespace Melnotro.Edp.Search.Common.View.Views
{
    using System.Windows.Controls;
    using Melnotro.SupplyChain.Views.Helpers;

    using ViewModels.Details;

    /// <summary>
    /// Interaction logic for Datasheets.xaml
    /// </summary>
    public partial class Datasheets : UserControl
    {
        public DatasheetsViewModel Model => DataContext as DatasheetsViewModel;

        public Datasheets()
        {            
            InitializeComponent();
        }

        private void NavigateToDatasheet_OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // This handler reads Model without a null check, so it needs DataContext to be a
            // DatasheetsViewModel; the command receives the absolute URI string.
            if (Model.NavigateCommand != null)
            {
                Model.NavigateCommand.Execute(e.Uri.AbsoluteUri);
            }
            else
            {                
                UriUtils.NavigateUri(e.Uri);
            }

            e.Handled = true;
        }

        private void GridTableView_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            Model?.ExportOperation?.RefreshState();

            // A missing model or export operation counts as disabled, so the menu is suppressed.
            if (!(Model?.ExportOperation?.Enabled ?? false))
            {
                e.Handled = true;
            }
        }
    }
}
