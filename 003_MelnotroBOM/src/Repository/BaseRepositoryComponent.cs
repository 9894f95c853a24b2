/*
 * Base class for repository components: every design property is abstract for subclasses to
 * supply, while the class itself keeps only the item's index and an optional map from variant name
 * to the component used for that variant. The map is created by the first AddVariation call, so
 * Variations stays null until then and HasVariations is the null-safe way to test it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Base class of a repository component. This is the data structure that contains Melnotro design data that can be persisted in
    /// a file or database or cached to a file. See <see cref="CachedRepositoryComponent"/> 
    /// </summary>
    public abstract class BaseRepositoryComponent : IBomRepositoryComponent
    {
        /// <summary>
        /// Fixed at construction and exposed unchanged through Index.
        /// </summary>
        private readonly int index;   // the design item index in the repository
        /// <summary>
        /// Null until the first AddVariation call; keys compare without regard to case.
        /// </summary>
        private Dictionary<string, IBomRepositoryComponent> variations;

        protected BaseRepositoryComponent(int index)
        {
            this.index = index;
        }

        public abstract IBomRepository Repository { get; }

        public abstract string ItemType { get; }

        public abstract string LogicalDesignator { get; }

        public abstract string PhysicalDesignator { get; }

        public abstract string PhysicalPath { get; }

        public abstract string UniqueId { get; }

        public abstract string UniqueIdName { get; }

        public abstract string UniqueIdPath { get; }

        public abstract string PartType { get; }

        public abstract string LibraryReference { get; }

        public abstract string SourceLibraryName { get; }

        public abstract string Description { get; }

        public int Index => index;

        public abstract string OwnerDocumentPath { get; }

        public abstract string OwnerProjectPath { get; }

        public abstract string Variant { get; }

        public abstract string Footprint { get; }

        public abstract string Comment { get; }

        public abstract string DesignItemId { get; }

        public abstract string LibraryIdentifier { get; }

        public abstract bool IsFitted { get; }

        public bool HasVariations
        {
            get
            {
                // Reads the field once so the null check and Any run on the same reference.
                var variations = this.variations;
                return variations != null && variations.Any();
            }
        }

        /// <summary>
        /// Exposes the dictionary itself, not a copy, and returns null before any variation has
        /// been added, so callers should check HasVariations first.
        /// </summary>
        public IReadOnlyDictionary<string, IBomRepositoryComponent> Variations => variations;

        public abstract ICoord Height { get; }

        public abstract ICoordPoint DesignatorLocation { get; }

        public abstract int SubPartCount { get; }

        public abstract string SubPartsUniqueIdNames { get; }

        public abstract int PinCount { get; }

        public abstract int ModelCount { get; }

        public abstract int ComponentKind { get; }

        public abstract int ObjectKind { get; }

        public abstract string ObjectKindString { get; }

        public abstract string VaultGuid { get; }

        public abstract string ItemGuid { get; }

        public abstract string RevisionGuid { get; }

        public abstract bool HasPcbParameters { get; }

        public abstract ICoordPoint ReferenceLocation { get; }

        public abstract ICoordPoint CenterLocation { get; }

        public abstract ICoordPoint FirstPinLocation { get; }

        public abstract double Rotation { get; }

        public abstract string Layer { get; }

        public abstract IEnumerable<IBomRepositoryParameter> Parameters { get; }

        public abstract IEnumerable<IBomRepositoryParameter> ComponentParameters { get; }

        public void AddVariation(string variantName, IBomRepositoryComponent varComponent)
        {
            if (variations == null)
            {
                // Keys ignore case, so "Alpha" and "ALPHA" name the same variant.
                variations = new Dictionary<string, IBomRepositoryComponent>(StringComparer.OrdinalIgnoreCase);
            }
            // The indexer replaces an existing entry for the same name rather than throwing, so
            // the last component added for a variant wins.
            variations[variantName] = varComponent;
        }
    }
}
