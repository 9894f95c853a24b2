/*
 * Code-behind for the report form; it only loads its XAML, and FeedbackReportDialog sets its
 * DataContext.
 */
using System.Windows.Controls;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for FeedbackReportView.xaml
    /// </summary>
    public partial class FeedbackReportView : UserControl
    {
        public FeedbackReportView()
        {
            InitializeComponent();
        }
    }
}
