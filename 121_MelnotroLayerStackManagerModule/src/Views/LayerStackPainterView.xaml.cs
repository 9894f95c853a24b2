using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.Module.Views
{
    public partial class LayerStackPainterView : DIView
    {
        public LayerStackPainterView()
        {
            InitializeComponent();
        }
    }
}
