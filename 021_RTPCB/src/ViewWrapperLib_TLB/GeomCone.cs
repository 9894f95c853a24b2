using System.Runtime.CompilerServices;

namespace ViewWrapperLib_TLB
{
  /// <summary>
  /// Field order is layout. Radius belongs to origin, and the apex is where the radius shrinks to
  /// zero.
  /// </summary>
  public struct GeomCone
  {
    /// <summary>
    /// Apex point
    /// </summary>
    public GeomPoint3D apex;

    /// <summary>
    /// Center point of given radius
    /// </summary>
    public GeomPoint3D origin;

    /// <summary>
    /// Direction vector
    /// </summary>
    public GeomPoint3D direction;

    /// <summary>
    /// Radius at origin 
    /// </summary>
    public double Radius;

    /// <summary>
    /// Angle from center to apex
    /// </summary>
    public double semiAngle;
  }
}
