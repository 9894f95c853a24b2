/*
 * Static readonly System.Version values, one per named library behaviour, with Default as the
 * lowest at 1.4.0.0.
 */
namespace MELMELIA.Library
{
  public static class LibraryCompatVersions
  {
    public static readonly System.Version Default = new System.Version(1, 4, 0, 0);
    public static readonly System.Version CapitalisedLiteralPrefixes = new System.Version(2, 5, 3, 0);
    public static readonly System.Version DllModule = new System.Version(3, 1, 101, 0);
    /// <summary>
    /// Version compares each component as a number, so 3.1.9 sorts below DllModule's 3.1.101 even
    /// though it is declared after it.
    /// </summary>
    public static readonly System.Version ScopedFunctions = new System.Version(3, 1, 9, 0);
    public static readonly System.Version GetNetFromPinWithPinString = new System.Version(3, 2, 1, 142);
    public static readonly System.Version GetPinWithPinString = new System.Version(3, 2, 1, 142);
  }
}
