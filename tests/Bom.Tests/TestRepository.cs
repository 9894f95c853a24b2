using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Bom.Tests
{
    // In-memory design data for the BOM engine (the engine's own repository needs a live host project).
    internal sealed class TestRepository : IBomRepository
    {
        public List<TestComponent> Parts { get; } = new List<TestComponent>();

        public TestComponent Add(string designator, string libRef, string comment, string description, params (string Name, string Value)[] parameters)
        {
            var component = new TestComponent(this, Parts.Count, designator, libRef, comment, description, parameters);
            Parts.Add(component);
            return component;
        }

        public string ProjectUniqueId => "P1";
        public string ProjectFileName => "Board.PrjPcb";
        public string ProjectFullPath => "Board.PrjPcb";
        public bool IsMultiboardProject => false;
        public string DocumentFileName => "Board.BomDoc";
        public string DocumentFullPath => "Board.BomDoc";
        public string DocumentKind => "BOM";
        public string PcbDocumentFileName => "Board.PcbDoc";
        public IEnumerable<IBomRepositoryComponent> Components => Parts;
        public IEnumerable<string> Variants => Enumerable.Empty<string>();
        public string CurrentVariant => "";
        public IBomSupplierDataProvider SupplierDataProvider => null;
        public void InvalidateCache() { }
        public bool InCompilation => false;
        public IAnalyticsMonitor AnalyticsMonitor { get; } = new NoAnalytics();
        public IBomRepositoryOptions Options { get; } = new TestOptions();
        public IVcsDocumentRevisions DocumentRevisions { get; } = new NoRevisions();
        public bool IsComponentsLifecycleAllowed => false;
        public ILogger Logger => null;

        private sealed class TestOptions : IBomRepositoryOptions
        {
            public bool IncludeNotFitted { get; set; }
            public bool IncludePcbParameters { get; set; }
            public bool IncludeDbParameters { get; set; }
            public bool IncludeDbParametersInVariations { get; set; }
            public bool IncludeCloudParameters { get; set; }
            public bool IncludeDocumentParameters { get; set; }
            public bool UseCurrentVariant { get; set; }
            public string VariantName { get; set; }
        }

        private sealed class NoAnalytics : IAnalyticsMonitor
        {
            public string Scope { get; set; }
            public void TrackFeature(string feature) { }
            public void TrackFeatureStart(string feature) { }
            public void TrackFeatureStop(string feature) { }
            public void TrackFeatureCancel(string feature) { }
            public void TrackValue(string name, int value) { }
            public void TrackValueBoolean(string name, bool value) { }
            public IDisposable TrackTiming(string feature) => new StringPoolContext();
        }

        private sealed class NoRevisions : IVcsDocumentRevisions
        {
            public IVcsDocumentRevision GetRevision(string documentPath) => null;
            public void Invalidate() { }
        }
    }

    internal sealed class TestParameter : IBomRepositoryParameter
    {
        public TestParameter(string name, string value) { Name = name; Value = value; }
        public string Name { get; }
        public string Value { get; }
        public BomParameterType Type => BomParameterType.String;
        public BomParameterSource Source => BomParameterSource.Schematic;
    }

    // A placed part, on the engine's own repository component base.
    internal sealed class TestComponent : BaseRepositoryComponent
    {
        private readonly List<IBomRepositoryParameter> parameters;

        public TestComponent(IBomRepository repository, int index, string designator, string libRef, string comment, string description, (string Name, string Value)[] parameters)
            : base(index)
        {
            Repository = repository;
            PhysicalDesignator = LogicalDesignator = designator;
            LibraryReference = DesignItemId = libRef;
            Comment = comment;
            Description = description;
            UniqueId = "U" + index;
            this.parameters = parameters.Select(p => (IBomRepositoryParameter)new TestParameter(p.Name, p.Value)).ToList();
        }

        public override IBomRepository Repository { get; }
        public override string ItemType => "";
        public override string LogicalDesignator { get; }
        public override string PhysicalDesignator { get; }
        public override string PhysicalPath => "";
        public override string UniqueId { get; }
        public override string UniqueIdName => UniqueId;
        public override string UniqueIdPath => "\\" + UniqueId;
        public override string PartType => "Standard";
        public override string LibraryReference { get; }
        public override string SourceLibraryName => "Parts.SchLib";
        public override string Description { get; }
        public override string OwnerDocumentPath => "Sheet1.SchDoc";
        public override string OwnerProjectPath => "Board.PrjPcb";
        public override string Variant => "";
        public override string Footprint => "0402";
        public override string Comment { get; }
        public override string DesignItemId { get; }
        public override string LibraryIdentifier => "Parts.SchLib";
        public override bool IsFitted => true;
        public override ICoord Height => null;
        public override ICoordPoint DesignatorLocation => null;
        public override int SubPartCount => 1;
        public override string SubPartsUniqueIdNames => "";
        public override int PinCount => 2;
        public override int ModelCount => 1;
        public override int ComponentKind => 0;
        public override int ObjectKind => 0;
        public override string ObjectKindString => "Part";
        public override string VaultGuid => "";
        public override string ItemGuid => "";
        public override string RevisionGuid => "";
        public override bool HasPcbParameters => false;
        public override ICoordPoint ReferenceLocation => null;
        public override ICoordPoint CenterLocation => null;
        public override ICoordPoint FirstPinLocation => null;
        public override double Rotation => 0;
        public override string Layer => "";
        public override IEnumerable<IBomRepositoryParameter> Parameters => parameters;
        public override IEnumerable<IBomRepositoryParameter> ComponentParameters => parameters;
    }
}
