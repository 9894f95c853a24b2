using System.Runtime.CompilerServices;

namespace ViewWrapperLib_TLB
{
  /// <summary>
  /// Line given by a point plus a direction vector, with no end point stored.
  /// </summary>
  public struct GeomLine
  {
    /// <summary>
    /// Starting point
    /// </summary>
    public GeomPoint3D origin;

    /// <summary>
    /// Direction vector
    /// </summary>
    public GeomPoint3D direction;
  }
}
