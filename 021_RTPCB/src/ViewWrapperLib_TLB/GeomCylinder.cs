using System.Runtime.CompilerServices;

namespace ViewWrapperLib_TLB
{
  /// <summary>
  /// Infinite axis defined by a point and a direction, with a constant Radius.
  /// </summary>
  public struct GeomCylinder
  {
    /// <summary>
    /// Center point
    /// </summary>
    public GeomPoint3D origin;

    /// <summary>
    /// Direcition vector
    /// </summary>
    public GeomPoint3D direction;

    /// <summary>
    /// Radius
    /// </summary>
    public double Radius;
  }
}
