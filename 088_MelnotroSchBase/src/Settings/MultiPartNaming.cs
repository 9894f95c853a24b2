namespace Melnotro.Sch.Base.Settings
{
  /// <summary>
  /// How the parts of a multi-part component are suffixed: by letter, or by number after a dot or
  /// colon.
  /// </summary>
  public enum MultiPartNaming
  {
    eAlpha,
    eNumericDotSeparated,
    eNumericColonSeparated,
    // Names the callers use for these members.
    Alphabetical = eAlpha,
    FullStop = eNumericDotSeparated,
    Colon = eNumericColonSeparated,
    // No naming chosen: the default letters.
    Disabled = eAlpha,
    UseDot = eNumericDotSeparated,
  }
}
