using MELMELIA.Reflection;

namespace MELMELIA.PinMap
{
  /// <summary>
  /// A collection of extension methods for the <see cref="PinMappingType"/> enumerated type.
  /// </summary>
  public static class PinMappingTypeExtensions
  {
    /// <summary>
    /// Checks if the specified pinmapping type supports XJLink1
    /// </summary>
    /// <param name="type">Pinmapping type to check</param>
    /// <returns>Is XJLink1 supported by this pinmapping type</returns>
    public static bool SupportsXJLink1(this PinMappingType type)
    {
      // Support is given by the type's own flag, which is set unless the instance clears it.
      return type.SupportsXJLink1;
    }

    /// <summary>
    /// Checks if the specified pinmapping type supports XJLink2
    /// </summary>
    /// <param name="type">Pinmapping type to check</param>
    /// <returns>Is XJLink2 supported by this pinmapping type</returns>
    public static bool SupportsXJLink2(this PinMappingType type)
    {
      return type.SupportsXJLink2;
    }
  }
}
