namespace Melnotro.Sch.Base
{
  /// <summary>
  /// 'Libraries installed from Vault' and 'Libraries installed from Server' identifier names
  /// </summary>
  public static class LibrariesIdentifierNames
  {
    /// <summary>
    /// 'Libraries installed from Vault' identifier name
    /// </summary>
    public const string VaultLibraryIdentifierName = "<Company> Vault";

    /// <summary>
    /// 'Libraries installed from Server' identifier name
    /// </summary>
    public const string ServerLibraryIdentifierName = "<Company> Server";
  }
}
