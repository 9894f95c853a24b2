using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
  /// <summary>
  /// Provides a form for building sequences.
  /// </summary>
  public partial class SequenceDrawingPanel : UserControl
  {
    /// <summary>
    /// Creates a new sequence form
    /// </summary>
    public SequenceDrawingPanel()
    {
      InitializeComponent();

      // All drawing happens in WM_PAINT through an off-screen buffer, so redraws don't flicker.
      SetStyle(
        ControlStyles.UserPaint |
        ControlStyles.AllPaintingInWmPaint |
        ControlStyles.OptimizedDoubleBuffer, true);
    }
  }
}
