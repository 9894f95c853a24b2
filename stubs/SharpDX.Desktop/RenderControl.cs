// Stand-in for SharpDX.Desktop's RenderControl: the control a Direct2D/Direct3D swap chain draws into.
using System.Windows.Forms;

namespace SharpDX.Windows
{
    /// <summary>A plain control the renderer draws into; it paints nothing of its own.</summary>
    public class RenderControl : UserControl
    {
        public RenderControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
        }
    }
}
