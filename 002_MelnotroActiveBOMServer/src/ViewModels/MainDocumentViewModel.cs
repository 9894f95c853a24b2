/*
 * Top-level view model for one BOM document, pairing the BillOfMaterials with its BomViewModel, an
 * async refresh command and a flag for the consolidated view.
 */
using System.Windows.Input;
using Melnotro.BOM;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm;
using AsyncCommand = DevExpress.Mvvm.AsyncCommand;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public class MainDocumentViewModel : NotifyPropertyChangedBase
    {
        public MainDocumentViewModel(BillOfMaterials bom)
        {
            Bom = bom;
            BomViewModel = new BomViewModel(bom);
            // Runs the BOM's async refresh, with exceptions routed to
            // BillOfMaterials.OnRefreshException.
            RefreshCommand = new AsyncCommand(() => ExceptionExtensions.OnException(bom.RefreshAsync(null), BillOfMaterials.OnRefreshException));

            var pcbType = bom.Project.DM_GetDefaultPcbType();
            // The consolidated view is disabled only when the project's default PCB type is
            // exactly "MultiBoardAssembly".
            IsConsolidatedViewEnabled = pcbType != "MultiBoardAssembly";
        }

        public BillOfMaterials Bom { get; }

        public BomViewModel BomViewModel { get; }

        public ICommand RefreshCommand { get; }

        public bool IsConsolidatedViewEnabled { get; }
    }
}
