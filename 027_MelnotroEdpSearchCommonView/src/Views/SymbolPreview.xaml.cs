/*
 * Symbol preview based on PreviewControl whose resize thumb changes SymbolPartPreview's host
 * height by each vertical drag step.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Melnotro.Edp.Search.Common.View.Views
{
  using System.Windows.Controls;

  public partial class SymbolPreview : PreviewControl
  {
    public SymbolPreview()
    {
      this.InitializeComponent();
    }

    private void ResizeThumb_OnDragDelta(object sender, DragDeltaEventArgs e)
    {
      var height = this.SymbolPartPreview.HostHeight + e.VerticalChange;

      // A step that would make the height negative is ignored: at height 10, a drag of -15 leaves
      // it at 10.
      if (height >= 0)
      {
        this.SymbolPartPreview.HostHeight = height;
      }
    }
  }
}
