using System.Runtime.CompilerServices;

namespace ViewWrapperLib_TLB
{
  /// <summary>
  /// Plain value struct. Field order determines the memory layout, so keep it when editing.
  /// </summary>
  public struct GeomCircle
  {
    /// <summary>
    /// Center point of circle
    /// </summary>
    public GeomPoint3D center;

    /// <summary>
    /// Normal vector
    /// </summary>
    public GeomPoint3D direction;

    /// <summary>
    /// Longitudinal vector
    /// </summary>
    public GeomPoint3D xdirection;

    /// <summary>
    /// Latitudinal vector
    /// </summary>
    public GeomPoint3D ydirection;

    /// <summary>
    /// Radius of circle
    /// </summary>
    public double Radius;
  }
}
