/*
 * Offers a link command, visible by default, that lets the user report a data issue for a part. On
 * each execution the command calls both supplied functions and shows the feedback dialog. Only
 * when the dialog returns true does it send the report on a thread-pool task. It then shows a
 * thank-you box or an error box.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.Views;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
    public class ReportIssueLinkViewModel : ViewModelBase
    {
        /// <summary>
        /// These functions are invoked at execution time, not at construction, so the part and the
        /// extra info are read when the user clicks.
        /// </summary>
        private readonly Func<ManufacturerPart> reportingPartFunc;
        private readonly Func<string> reportAdditionalInfoFunc;
        private readonly bool isSearchResults;

        public ReportIssueLinkViewModel(Func<ManufacturerPart> reportingPartFunc
            , Func<string> reportAdditionalInfoFunc
            , bool isSearchResults = false)
        {
            this.reportingPartFunc = reportingPartFunc;
            this.reportAdditionalInfoFunc = reportAdditionalInfoFunc;
            this.isSearchResults = isSearchResults;
            this.isVisible = true;
        }

        private ICommand sendReportCommand;

        private bool isVisible;

        public bool IsVisible
        {
            get { return isVisible; }
            set { base.Set(ref isVisible, value); }
        }

        public ICommand SendReportCommand
        {
            get
            {
                // The command is created on first access and then cached, so bindings always get
                // the same instance.
                return sendReportCommand ?? (sendReportCommand = new AsyncCommand(async () =>
                {
                    var viewModel = new FeedBackReportDialogViewModel(reportingPartFunc(), reportAdditionalInfoFunc(), isSearchResults);
                    if (FeedbackReportDialog.Show(viewModel))
                    {
                        try
                        {
                            // Task.Run keeps the send off the UI thread, and the await resumes
                            // before the message box is shown. A failed cast to IPartFeedback or
                            // any exception from SendReport lands in the catch below.
                            await Task.Run(() => { ((IPartFeedback)SupplyChainEntry.Instance.PartManager).SendReport(viewModel.GetReportRequest()); });
                            Controls.Wpf.MessageBox.Show("Thank you for reporting the data issue. You may receive\nfurther communication in regards to your issue.",
                                "Report an Issue", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        catch (Exception e)
                        {
                            // The whole exception text, including its type and stack trace, is
                            // placed in the error message.
                            Controls.Wpf.MessageBox.ShowError(string.Format("Reporting the issue is unsuccessful.\n{0}",
                                e), "Report an Issue");
                        }
                    }
                }, false, false));
            }
        }
    }
}
