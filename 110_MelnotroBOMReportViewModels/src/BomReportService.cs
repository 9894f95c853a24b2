using Melnotro.BOM.Output;
using Melnotro.BOM.Report.ViewModels;

namespace Melnotro.BOM.Report
{
    /// <summary>
    /// Shows the BOM report window for an output generator, whose settings it edits.
    /// </summary>
    public static class BomReportService
    {
        /// <summary>
        /// True when the settings were accepted; isBomDocumentChanged tells whether the choices
        /// made changed the BOM document's view (another variant).
        /// </summary>
        public static bool Show(IBomOutputGenerator outputGenerator, out bool isBomDocumentChanged)
        {
            var viewModel = new BomReportViewModel(outputGenerator);
            var window = new BomReportWindow { DataContext = viewModel };
            window.Loaded += (s, e) => viewModel.NotifyViewLoaded();
            window.Unloaded += (s, e) => viewModel.NotifyViewUnloaded();
            var result = window.ShowDialog() == true;
            isBomDocumentChanged = viewModel.IsVariantChanged;
            return result;
        }
    }
}
