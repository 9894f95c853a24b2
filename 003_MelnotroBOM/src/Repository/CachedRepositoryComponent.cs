/*
 * Snapshots another repository component into fixed read-only properties so later reads no longer
 * go through the source object's getters. The constructor reads each property of the source once,
 * passing most strings through Intern, and stores value types, coordinates and the two parameter
 * sequences as given. The PCB-only properties are copied only when the source reports PCB
 * parameters; otherwise they keep their defaults. Variations are not part of the copy: the new
 * instance starts with none, and they must be added again through AddVariation.
 */
using System.Collections.Generic;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Implements a <see cref="IBomRepositoryComponent"/> that can hold all Melnotro design data from an existing
    /// <see cref="IBomRepositoryComponent"/>. Useful, but not required, for a repository service with advanced caching capabilities.
    /// It interns all the strings so it can reduce the file size by eliminating duplicated strings or it can reduce
    /// the memory used by eliminating duplicated objects in the cache. But it cannot reduce the memory used by the BOM schema built on
    /// top of it.
    /// </summary>
    public sealed class CachedRepositoryComponent : BaseRepositoryComponent
    {
        /// <summary>
        /// The index comes from the source through the base constructor; the source must not be
        /// null, since its members are read without a guard.
        /// </summary>
        public CachedRepositoryComponent(IBomRepositoryComponent component) : base(component.Index)
        {
            // Only a reference to the owning repository is kept, so the snapshot still points at
            // the live repository object.
            Repository = component.Repository;
            ItemType = component.ItemType.Intern();
            LogicalDesignator = component.LogicalDesignator.Intern();
            PhysicalDesignator = component.PhysicalDesignator.Intern();
            PhysicalPath = component.PhysicalPath.Intern();
            UniqueId = component.UniqueId.Intern();
            UniqueIdName = component.UniqueIdName.Intern();
            UniqueIdPath = component.UniqueIdPath.Intern();
            PartType = component.PartType.Intern();
            LibraryReference = component.LibraryReference.Intern();
            SourceLibraryName = component.SourceLibraryName.Intern();
            Description = component.Description.Intern();
            OwnerDocumentPath = component.OwnerDocumentPath.Intern();
            OwnerProjectPath = component.OwnerProjectPath.Intern();
            Variant = component.Variant.Intern();
            Footprint = component.Footprint.Intern();
            Comment = component.Comment.Intern();
            DesignItemId = component.DesignItemId.Intern();
            LibraryIdentifier = component.LibraryIdentifier.Intern();
            IsFitted = component.IsFitted;
            // Coordinate objects are kept by reference, not cloned.
            DesignatorLocation = component.DesignatorLocation;
            SubPartCount = component.SubPartCount;
            SubPartsUniqueIdNames = component.SubPartsUniqueIdNames;
            PinCount = component.PinCount;
            ModelCount = component.ModelCount;
            ComponentKind = component.ComponentKind;
            ObjectKind = component.ObjectKind;
            ObjectKindString = component.ObjectKindString.Intern();
            VaultGuid = component.VaultGuid.Intern();
            ItemGuid = component.ItemGuid.Intern();
            RevisionGuid = component.RevisionGuid.Intern();
            HasPcbParameters = component.HasPcbParameters;
            // When the source has no PCB parameters, Height, the three locations and Layer stay
            // null and Rotation stays 0, and the source's PCB getters are never called.
            if (HasPcbParameters)
            {
                Height = component.Height;
                ReferenceLocation = component.ReferenceLocation;
                CenterLocation = component.CenterLocation;
                FirstPinLocation = component.FirstPinLocation;
                Rotation = component.Rotation;
                Layer = component.Layer.Intern();
            }
            // Both sequences are stored as the same enumerable objects, not materialized, so a
            // lazily evaluated source sequence is evaluated again each time these properties are
            // enumerated.
            Parameters = component.Parameters;
            ComponentParameters = component.ComponentParameters;
        }
        /// <summary>
        /// All overrides are get-only auto properties, so their values are fixed once the
        /// constructor finishes.
        /// </summary>
        public override IBomRepository Repository { get; }
        public override string ItemType { get; }
        public override string LogicalDesignator { get; }
        public override string PhysicalDesignator { get; }
        public override string PhysicalPath { get; }
        public override string UniqueId { get; }
        public override string UniqueIdName { get; }
        public override string UniqueIdPath { get; }
        public override string PartType { get; }
        public override string LibraryReference { get; }
        public override string SourceLibraryName { get; }
        public override string Description { get; }
        public override string OwnerDocumentPath { get; }
        public override string OwnerProjectPath { get; }
        public override string Variant { get; }
        public override string Footprint { get; }
        public override string Comment { get; }
        public override string DesignItemId { get; }
        public override string LibraryIdentifier { get; }
        public override bool IsFitted { get; }
        public override ICoord Height { get; }
        public override ICoordPoint DesignatorLocation { get; }
        public override int SubPartCount { get; }
        public override string SubPartsUniqueIdNames { get; }
        public override int PinCount { get; }
        public override int ModelCount { get; }
        public override int ComponentKind { get; }
        public override int ObjectKind { get; }
        public override string ObjectKindString { get; }
        public override string VaultGuid { get; }
        public override string ItemGuid { get; }
        public override string RevisionGuid { get; }
        public override bool HasPcbParameters { get; }
        public override ICoordPoint ReferenceLocation { get;}
        public override ICoordPoint CenterLocation { get;}
        public override ICoordPoint FirstPinLocation { get;}
        public override double Rotation { get;}
        public override string Layer { get;}
        public override IEnumerable<IBomRepositoryParameter> Parameters { get; }
        public override IEnumerable<IBomRepositoryParameter> ComponentParameters { get; }
    }
}
