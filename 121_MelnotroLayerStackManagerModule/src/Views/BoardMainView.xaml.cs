/*
 * Handles the mouse wheel over the board: with Ctrl held it zooms the branch section's render
 * scale, and otherwise it hands scrolling to a shared scroll behavior.
 */
using System.Windows.Input;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.UI.Behaviors;

namespace Melnotro.LayerStackManager.Module.Views {
    /// <summary>
    /// Interaction logic for BoardMainView.xaml
    /// </summary>
    public partial class BoardMainView : DIView {
        /// <summary>
        /// One wheel step scales by this factor: zooming in gives 1.1x and zooming out about
        /// 0.909x.
        /// </summary>
        private const double ScaleRate = 1.1;

        public BoardMainView() {
            InitializeComponent();
        }

        private void GridOnPreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                // A positive delta zooms in; a zero delta falls into the zoom-out branch.
                if (e.Delta > 0) {
                    BoardBranchSectionRenderScale.ScaleX *= ScaleRate;
                    BoardBranchSectionRenderScale.ScaleY *= ScaleRate;
                } else {
                    BoardBranchSectionRenderScale.ScaleX /= ScaleRate;
                    BoardBranchSectionRenderScale.ScaleY /= ScaleRate;
                }
            } else {
                GridScrollBehavior.DxArrangerMouseWheel(ScrollViewer, e);
            }
        }
    }
}
