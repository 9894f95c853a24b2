/*
 * Footprint preview based on PreviewControl whose resize thumb changes PcbFootprint's host height
 * by each vertical drag step.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Melnotro.Edp.Search.Common.View.Views
{
  using System.Windows.Controls;

  public partial class FootprintsPreview : PreviewControl
  {
    public FootprintsPreview()
    {
      this.InitializeComponent();
    }

    private void ResizeThumb_OnDragDelta(object sender, DragDeltaEventArgs e)
    {
      var height = this.PcbFootprint.HostHeight + e.VerticalChange;

      // A step that would make the height negative is dropped, not clamped to zero.
      if (height >= 0)
      {
        this.PcbFootprint.HostHeight = height;
      }
    }
  }
}
