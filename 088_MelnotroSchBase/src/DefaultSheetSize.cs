namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Default sheet size
  /// in dex
  /// A4 landscape
  /// </summary>
  public static class DefaultSheetSize
  {
    /// <summary>
    /// Width
    /// </summary>
    public const int X = 1150;

    /// <summary>
    /// Height
    /// </summary>
    public const int Y = 760;
  }
}
