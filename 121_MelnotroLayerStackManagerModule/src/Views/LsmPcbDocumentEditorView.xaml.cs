using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.Module.Views
{
    public partial class LsmPcbDocumentEditorView : DIView
    {
        public LsmPcbDocumentEditorView()
        {
            InitializeComponent();
        }
    }
}
