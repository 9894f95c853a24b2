/*
 * Defines the single backslash that separates the parts of a unique id path.
 */
namespace Melnotro.Sch.Base
{
  public static class UniqueIdsPathConsts
  {
    public const string Separator = "\\";
  }
}
