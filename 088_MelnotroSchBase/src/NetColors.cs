/*
 * Defines ClDefault, the unsigned value used as the default net color.
 */
namespace Melnotro.Sch.Base
{
  public static class NetColors
  {
    public const uint ClDefault = 536870912U; // 0x20000000
  }
}
