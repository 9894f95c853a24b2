/*
 * Supplies the text "Unknown" as a default location string.
 */
namespace Melnotro.Sch.Base
{
  public static class DefaultLocationStrings
  {
    public const string Unknown = "Unknown";
  }
}
