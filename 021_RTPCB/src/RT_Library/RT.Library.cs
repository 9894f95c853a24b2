namespace RT_Library
{
    /// <summary>
    /// Explicit byte values keep these numbers stable if members are reordered.
    /// </summary>
    public enum TLibIdentifierKind : byte
    {
        eLibIdentifierKind_Any = 0,
        eLibIdentifierKind_NameNoType = 1,
        eLibIdentifierKind_NameWithType = 2,
        eLibIdentifierKind_FullPath = 3,
        eLibIdentifierKind_VaultName = 4
    }

    /// <summary>
    /// Explicit byte values; zero stands for an undefined source.
    /// </summary>
    public enum TLibrarySource : byte
    {
        eLibSrc_Undefined = 0,
        eLibSrc_File = 1,
        eLibSrc_Vault = 2
    }
}
