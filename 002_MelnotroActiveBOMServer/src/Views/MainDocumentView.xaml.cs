using System.Windows.Controls;
using Melnotro.ActiveBOM.Server.ViewModels;

namespace Melnotro.ActiveBOM.Server.Views
{
    /// <summary>The Active BOM document's editor: its lines, shown for the document's view model.</summary>
    public partial class MainDocumentView : UserControl
    {
        public MainDocumentView(BillOfMaterials bom)
        {
            InitializeComponent();
            DataContext = new MainDocumentViewModel(bom);
        }
    }
}
