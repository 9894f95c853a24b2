using System;
using System.Collections.Generic;
using RT_Library;
using RT_Workspace;

namespace Melnotro.Sch.Data.Project.Project
{
    /// <summary>The library part that replaces a component in a variant.</summary>
    public class AlternateLibraryLink
    {
        public AlternateLibraryLink(TLibIdentifierKind libIdentifierKind, string libraryIdentifier, string symbolReference,
            string designItemId, bool useLibraryName, string sourceLibraryName, bool useDbTableName, string databaseTableName,
            string vaultGuid, string itemGuid, string revisionGuid, string footprint, bool isSameFootprint)
        {
            LibIdentifierKind = libIdentifierKind;
            LibraryIdentifier = libraryIdentifier ?? string.Empty;
            SymbolReference = symbolReference ?? string.Empty;
            DesignItemId = designItemId ?? string.Empty;
            UseLibraryName = useLibraryName;
            SourceLibraryName = sourceLibraryName ?? string.Empty;
            UseDbTableName = useDbTableName;
            DatabaseTableName = databaseTableName ?? string.Empty;
            VaultGuid = vaultGuid ?? string.Empty;
            ItemGuid = itemGuid ?? string.Empty;
            RevisionGuid = revisionGuid ?? string.Empty;
            Footprint = footprint ?? string.Empty;
            IsSameFootprint = isSameFootprint;
        }

        public AlternateLibraryLink(AlternateLibraryLink other)
            : this(other.LibIdentifierKind, other.LibraryIdentifier, other.SymbolReference, other.DesignItemId, other.UseLibraryName,
                other.SourceLibraryName, other.UseDbTableName, other.DatabaseTableName, other.VaultGuid, other.ItemGuid,
                other.RevisionGuid, other.Footprint, other.IsSameFootprint)
        {
            LibraryFullPath = other.LibraryFullPath;
        }

        public TLibIdentifierKind LibIdentifierKind { get; }
        public string LibraryIdentifier { get; }
        public string SymbolReference { get; }
        public string DesignItemId { get; }
        public bool UseLibraryName { get; }
        public string SourceLibraryName { get; }
        public bool UseDbTableName { get; }
        public string DatabaseTableName { get; }
        public string VaultGuid { get; }
        public string ItemGuid { get; }
        public string RevisionGuid { get; }
        public string Footprint { get; }
        public bool IsSameFootprint { get; }
        public string LibraryFullPath { get; private set; }

        public void SetLibraryFullPath(string path) => LibraryFullPath = path;

        public bool IsLinkedToVault() => !string.IsNullOrEmpty(VaultGuid) && !string.IsNullOrEmpty(ItemGuid);

        /// <summary>A link names a part either in the vault or by design item in a library.</summary>
        public bool IsValid() => IsLinkedToVault() || !string.IsNullOrEmpty(DesignItemId) || !string.IsNullOrEmpty(SymbolReference);

        public bool HasSameOrCompatibleFootprint(string originalFootprint) =>
            IsSameFootprint || string.Equals(Footprint, originalFootprint ?? string.Empty, StringComparison.OrdinalIgnoreCase);
    }

    public class VariationData
    {
        public string Designator { get; set; }
        public string UniqueId { get; set; }
        public TVariationKind Kind { get; set; }
        public string AlternatePart { get; set; }
        public AlternateLibraryLink AlternateLibraryLink { get; set; }
        public Dictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public class ProjectVariantData
    {
        public string UniqueId { get; set; }
        public string Description { get; set; }
        public int Index { get; set; }
        public Dictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<VariationData> Variations { get; } = new List<VariationData>();
    }
}
