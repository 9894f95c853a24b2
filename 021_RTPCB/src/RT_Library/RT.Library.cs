/*
 * Defines two byte-backed enums: one for the kind of identifier that names a library, and one for
 * a library's source, where undefined, file and vault are 0, 1 and 2.
 */
namespace RT_Library
{
    /// <summary>
    /// Values run from 0 to 34, so they fit in the byte base type. Only two values carry several
    /// names. Path, LibIdentifierKind_FullPath, eLibIdentifierKindFullPath and
    /// eLibIdentifierKindPath all equal eLibIdentifierKind_FullPath (3), and Vault equals
    /// eLibIdentifierKind_VaultName (4). Every other name has its own number, so
    /// eLibIdentifierKind_NameAndType (5) differs from eLibIdentifierKind_NameWithType (2), and
    /// eLibIdentifierKind_NameOnly (6) differs from eLibIdentifierKind_NameNoType (1).
    /// </summary>
    public enum TLibIdentifierKind : byte
    {
        eLibIdentifierKind_Any = 0,
        eLibIdentifierKind_NameNoType = 1,
        eLibIdentifierKind_NameWithType = 2,
        eLibIdentifierKind_FullPath = 3,
        eLibIdentifierKind_VaultName = 4,
        // Names the callers use for these members.
        eLibIdentifierKind_NameAndType = 5,
        eLibIdentifierKind_NameOnly = 6,
        // Names the callers use for these members.
        Filename = 7,
        LibIdentifierKindIDItemIndex = 8,
        LibIdentifierKind_FileName = 9,
        LibIdentifierKind_FullPath = eLibIdentifierKind_FullPath,
        LibIdentifierKind_LibName = 10,
        LibIdentifierKind_None = 11,
        LibIdentifierKind_VaultGUID = 12,
        No_Identifier = 13,
        NotSet = 14,
        Path = eLibIdentifierKind_FullPath,
        RootName = 15,
        ULB_LID_ITEM_REVISION = 16,
        Vault = eLibIdentifierKind_VaultName,
        eIKInstalledVaultRevID = 17,
        eLibFilePath = 18,
        eLibIdentifierKindFullPath = eLibIdentifierKind_FullPath,
        eLibIdentifierKindIntegratedLibrary = 19,
        eLibIdentifierKindName = 20,
        eLibIdentifierKindPath = eLibIdentifierKind_FullPath,
        eLibIdentifierKindProject = 21,
        eLibIdentifierKindRelativePath = 22,
        eLibIdentifierKindUNC = 23,
        eLibIdentifierKindUndefined = 24,
        eLibIdentifierKindVaultGUID = 25,
        eLibIdentifierKind_DBProductID = 26,
        eLibIdentifierKind_FilenameAndExtension = 27,
        eLibIdentifierKind_FilenameNoExtension = 28,
        eLibVaultLocalCmpRevId = 29,
        eLibraryName = 30,
        eReferenceNameLibIdentifierKind = 31,
        eVaultGUIDPath = 32,
        et_LibraryName = 33,
        et_Unknown = 34,
    }

    public enum TLibrarySource : byte
    {
        eLibSrc_Undefined = 0,
        eLibSrc_File = 1,
        eLibSrc_Vault = 2
    }
}
