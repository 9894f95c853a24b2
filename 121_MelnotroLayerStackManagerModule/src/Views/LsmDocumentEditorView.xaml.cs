using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.Module.Views
{
    public partial class LsmDocumentEditorView : DIView
    {
        public LsmDocumentEditorView()
        {
            InitializeComponent();
        }
    }
}
