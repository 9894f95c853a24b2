/*
 * Immutable pair of a zoom factor and an offset that describes a captured view.
 */
using SharpDX;

namespace MELMELIA.LayoutViewer.BusinessLayer {
  internal struct RenderView {
    public RenderView(float zoom, Vector2 offset) {
      Zoom = zoom;
      Offset = offset;
    }

    public float Zoom { get; }
    public Vector2 Offset { get; }
  }
}
