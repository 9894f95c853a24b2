/*
 * Shows the report form inside DialogContentPresenter. It wraps a FeedbackReportView bound to the
 * given view model, fixes title and size limits, and passes IsReportReady as the validation
 * callback. The callback reads the view model each time it runs, so it follows the user's edits.
 * The presenter's boolean result is returned unchanged.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.Views
{
    public static class FeedbackReportDialog
    {
        public static bool Show(FeedBackReportDialogViewModel viewModel)
        {
            var userControl = new FeedbackReportView()
            {
                DataContext = viewModel
            };

            const string header = "Report an Issue";
            double? maxHeight = 400;
            return DialogContentPresenter.Show(userControl, header, maxWidth: 370, maxHeight: maxHeight, isValidationProc: () => viewModel.IsReportReady);
        }
    }

   
}
