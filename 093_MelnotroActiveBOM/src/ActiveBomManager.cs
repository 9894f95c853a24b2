/*
 * Manages an active BOM on top of the base BOM manager. It loads and saves a document file that
 * carries both a catalog and options, and supplies an ordered, option-driven list of schema
 * transforms. It also serves priority solutions and validation issues for catalog items. Loading
 * replaces Catalog with one built from the repository plus the document, then copies the
 * document's options into Options; saving builds a document from Catalog and writes Options into
 * it. The priority solutions factory for the current schema is cached under a lock and rebuilt
 * whenever the schema version changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Options;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.ActiveBOM.Document;
using Melnotro.ActiveBOM.Transforms;
using Melnotro.ActiveBOM.Validation;

using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Options;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;
using Melnotro.BOM.Transforms;

namespace Melnotro.ActiveBOM
{
    public sealed partial class ActiveBomManager : BomManager, IActiveBomManager
    {
        public ActiveBomManager(IBomRepository repository)
            : base(repository)
        {
            // Runs after the base constructor has finished, so the repository passed in is already
            // reachable through the Repository property.
            this.Repository.AnalyticsMonitor.Scope = "ActiveBOM";
        }

        /// <summary>
        /// Hides the base Catalog with a typed view. The getter throws InvalidCastException if the
        /// base catalog does not implement IActiveBomCatalog. The private setter is what lets
        /// DoLoadDocument swap in a catalog built from a document.
        /// </summary>
        public new IActiveBomCatalog Catalog
        {
            get { return (IActiveBomCatalog)base.Catalog; }
            private set { base.Catalog = value; }
        }

#pragma warning disable 108
        public new IActiveBomManagerOptions Options { get { return (IActiveBomManagerOptions)base.Options; } }
#pragma warning restore 108

        /// <summary>
        /// With MultiVariant on, every repository variant is exposed; with it off, the base class
        /// decides, so multi-variant grouping and quantities only apply when the option is set.
        /// </summary>
        public override IEnumerable<string> Variants
        {
            get
            {
                // If multi-variants option is disabled, ignore variants
                return (this.Options.MultiVariant ? Repository.Variants : base.Variants);
            }
        }

        /// <summary>
        /// Guards prioritySolutionsFactory so the check-and-rebuild in
        /// GetPrioritySolutionsFactory() happens atomically across threads.
        /// </summary>
        private readonly object prioritySolutionsFactoryLock = new object();
        /// <summary>
        /// Cached factory tied to one schema version; replaced lazily when Schema.Version moves on.
        /// </summary>
        private PrioritySolutionsFactory prioritySolutionsFactory;

        /// <summary>
        /// Reloads from the current DocumentFileName without changing it.
        /// </summary>
        public void LoadDocument()
        {
            DoLoadDocument(DocumentFileName);
        }

        public void LoadDocument(string fileName)
        {
            DoLoadDocument(fileName);
            // Set only after the load returns, so a load that throws leaves DocumentFileName
            // pointing at the previous file.
            DocumentFileName = fileName;
        }

        public void SaveDocument()
        {
            DoSaveDocument(DocumentFileName);
        }

        public void SaveDocument(string fileName)
        {
            DoSaveDocument(fileName);
            // As with loading, the new name is remembered only if the save does not throw.
            DocumentFileName = fileName;
        }

        /// <summary>
        /// Uses the cached factory for the manager's current Schema, rebuilding it first if the
        /// schema version changed.
        /// </summary>
        public IEnumerable<IPrioritySolution> GetPrioritySolutions(IActiveBomCatalogItem catalogItem)
        {
            return GetPrioritySolutionsFactory().GetSolutions(catalogItem);
        }

        public bool ImportRanksFromDocument(string fileName,
                                            out uint solutionRanksImported, out uint partChoicePrioritiesImported)
        {
            // Ranks come from a separate document file; its catalog and options are not applied to
            // this manager here.
            var document = BomDocument.Factory.LoadDocument(fileName);

            var success = ImportRanksFromDocument(document,
                                                  out solutionRanksImported, out partChoicePrioritiesImported);

            // The schema is refreshed, with all conditions forced, only when the import reports
            // success; a failed import returns false without updating the schema.
            if (success)
            {
                UpdateSchema(forceAllConditions: true);
            }

            return success;
        }

        public override bool IssuesAvailable()
        {
            // Always reports issues as available, whatever the base class would say.
            return true;
        }

        public override IBomIssueSet GetIssues()
        {
            return GetIssues(Schema);
        }

        /// <summary>
        /// Options are copied before the catalog, so the catalog copy happens with the source's
        /// options already in place.
        /// </summary>
        public void Assign(IActiveBomManager other)
        {
            this.Options.AsCopyable().Assign(other.Options);
            this.Catalog.AsCopyable().Assign(other.Catalog);
        }

        public void CopyFrom(IActiveBomManager source)
        {
            Assign(source);
        }

        public void CopyTo(IActiveBomManager destination)
        {
            // Delegates to the destination's own copy logic, which makes CopyTo and CopyFrom
            // mirror images.
            destination.AsCopyable().Assign(this);
        }

        /// <summary>
        /// Unlike the parameterless overload, this builds a fresh, uncached factory for the given
        /// schema on each call.
        /// </summary>
        internal IEnumerable<IPrioritySolution> GetPrioritySolutions(IActiveBomCatalogItem catalogItem, IBomSchema schema)
        {
            return GetPrioritySolutionsFactory(schema).GetSolutions(catalogItem);
        }

        internal IBomIssueSet GetIssues(IBomSchema schema)
        {
            // Validation settings are taken from the current CheckOptions, so changing
            // CheckOptions changes which issues are reported.
            var settings = new BomValidationSettingsStorage(Options.CheckOptions);

            var issues = BomValidation.GetIssues(schema, settings);

            // The validation result is copied into a new BomIssueSet, giving each caller its own
            // set.
            var issueSet = new BomIssueSet();
            issueSet.Assign(issues);

            return issueSet;
        }

        protected override IBomCatalog CreateBomCatalog()
        {
            return ActiveBomCatalog.Factory.CreateCatalog(Repository);
        }

        protected override BomManagerOptions CreateOptions()
        {
            return new ActiveBomManagerOptions(this);
        }

        /// <summary>
        /// Changes to the option names in IgnoreChangingOptions stop here and never reach the base
        /// handler; the match is case-insensitive.
        /// </summary>
        protected override void OnOptionsPropertyChanged(string propertyName)
        {
            if (IgnoreChangingOptions.Contains(propertyName))
            {
                return;
            }

            base.OnOptionsPropertyChanged(propertyName);
        }

        /// <summary>
        /// An iterator, so options are read each time the sequence is enumerated, not when the
        /// property is fetched. The order matters: solutions first, then grouping, designator
        /// grouping, sorting, alternatives, component parameters, parameter definitions, totals and
        /// finally the view filter.
        /// </summary>
        protected override IEnumerable<IBomSchemaTransform> SchemaTransforms
        {
            get
            {
                // NOTE: Must go first because it alters the quantity using alternative.RequiredQuantity
                yield return SolutionsTransform.Manager(this);

                // Automatic grouping groups by catalog item plus extra parameters. With
                // IncludeNotFitted and MultiVariant both on and variants A and B, the list is
                // "Fitted" followed by the per-variant quantity names that
                // ParameterName.ForVariants builds from "Quantity" for A and B.
                if (Options.AutoGroup)
                {
                    var parameterNames = new List<string>();

                    if (Options.IncludeNotFitted)
                    {
                        parameterNames.Add("Fitted");
                    }

                    if (this.Options.MultiVariant)
                    {
                        parameterNames.AddRange(ParameterName.ForVariants("Quantity", Variants));
                    }

                    yield return GroupTransform.CatalogItemWithParameters(parameterNames);
                }
                else if (!Options.GroupOrder.NullOrNothing())
                {
                    yield return GroupTransform.Parameters(Options.GroupOrder.ParameterNames);
                }

                if (Options.DesignatorGrouping != DesignatorGroupingType.None)
                {
                    yield return DesignatorGroupingTransform.GroupingType(Options.DesignatorGrouping);
                }

                // AutoSort takes precedence over an explicit SortOrder; both variants pass the
                // visible column order along.
                if (Options.AutoSort)
                {
                    yield return SortTransform.Default(Options.VisibleOrder.AsSortOrder());
                }
                else if (!Options.SortOrder.NullOrNothing())
                {
                    yield return SortTransform.Parameters(Options.SortOrder,
                                                          Options.VisibleOrder.AsSortOrder());
                }

                if (Options.IncludeAlternatives)
                {
                    yield return AlternativeComponentsTransform.Default;
                }

                yield return SystemParametersTransform.Default;

                yield return IssuesTransform.Default;

                // NOTE: All parameterization transforms must occur after component-level parameter transforms (System, Issues)
                yield return ActiveBomParameterDefinitionsTransform.Manager(this);

                yield return ActiveBomTotalsTransform.Default;

                // Only the filter for the current view mode applies, and only when it is a
                // non-empty string.
                if (
                    !String.IsNullOrEmpty(
                        Options.Filters[Options.ViewMode]))
                {
                    yield return FilterTransform.Filter(Options.Filters[Options.ViewMode]);
                }
            }
        }

        /// <summary>
        /// Static and uncached; each call builds a factory bound to the given schema.
        /// </summary>
        private static PrioritySolutionsFactory GetPrioritySolutionsFactory(IBomSchema schema)
        {
            return PrioritySolutionsFactory.ForSchema(schema);
        }

        private PrioritySolutionsFactory GetPrioritySolutionsFactory()
        {
            lock (prioritySolutionsFactoryLock)
            {
                // Rebuilds when nothing is cached yet or when the cached factory was built for a
                // different schema version than the current Schema.
                if (prioritySolutionsFactory == null || prioritySolutionsFactory.Schema.Version != Schema.Version)
                {
                    prioritySolutionsFactory = GetPrioritySolutionsFactory(Schema);
                }

                return prioritySolutionsFactory;
            }
        }

        protected override void UpdateTotals(IBomSchema schema)
        {
            // Recomputes totals by running the same totals transform that ends the
            // SchemaTransforms chain, directly on the given schema.
            ActiveBomTotalsTransform.Default.TransformSchema(schema);
        }

        private IEnumerable<IBomComponent> GetAutoComponentsForCurrentVariant(IBomSchema schema)
        {
            // Single-variant case: the base component list is used unchanged.
            return base.GetComponents(schema);
        }

        /// <summary>
        /// Yields one component per repository component, followed by one child per distinct
        /// catalog item used by its variations. Example: primary part P, variant V1 not fitted, V2
        /// and V3 fitted with part X, where X is not P. P gets quantity 0 for V1, V2 and V3. One
        /// child X gets quantity 1 for V2 and V3. Both are marked "Varied".
        /// </summary>
        private IEnumerable<IBomComponent> GetAutoComponentsForAllVariants(IBomSchema schema)
        {
            foreach (var repositoryComponent in Repository.Components)
            {
                // Skip managed if not included - managed = linked to vault
                if (!Options.IncludeManaged && repositoryComponent.LinkedToVault()) continue;

                var catalogItem = Catalog.Items.Find(repositoryComponent);
                // Repository components that have no catalog item produce no BOM row.
                if (catalogItem == null) continue;

                var bomComponent = schema.Factory.CreateComponent(schema, catalogItem, repositoryComponent);

                var anyVariation = false;

                // Stays null for components without variations, so no children are yielded for
                // them.
                Dictionary<IBomCatalogItem, IBomComponent> parts = null;

                if (repositoryComponent.HasVariations)
                {
                    parts = new Dictionary<IBomCatalogItem, IBomComponent>();

                    foreach (var variation in repositoryComponent.Variations)
                    {
                        var variant = variation.Key;
                        var item = variation.Value;

                        // A variant where the part is not fitted zeroes the primary quantity for
                        // that variant and still counts as a variation, without creating a child.
                        if (!item.IsFitted)
                        {
                            // If not fitted then set quantity to 0
                            anyVariation = true;
                            bomComponent.QuantityForVariant[variant] = 0;
                            continue;
                        }

                        // Find the variation part in the Catalog - should be there because Catalog is upgraded immediately
                        var bomVariationItem = Catalog.Items.Find(item);
                        // A fitted variation that resolves to the primary's own catalog item is no
                        // variation at all, so the primary quantity for that variant is left as it
                        // was; unknown items are skipped too.
                        if (bomVariationItem == null || bomVariationItem == catalogItem) continue;

                        anyVariation = true;

                        // Primary part quantity for this variant is 0
                        bomComponent.QuantityForVariant[variant] = 0;

                        // Variation part is represented by a child component
                        // All parts with the same BOM ID are represented by the same child component (that is how BOM catalog behaves)
                        IBomComponent child;
                        // Keyed by catalog item, so several variants that use the same part share
                        // one child instead of creating duplicates.
                        if (!parts.TryGetValue(bomVariationItem, out child))
                        {
                            child = schema.Factory.CreateComponent(schema, bomVariationItem, item, 0,
                                                                   bomComponent);

                            // There is no row in the Variations template for the child, so mark as variation
                            child.Parameters.SetParameter("Fitted", "Varied");

                            parts.Add(bomVariationItem, child);
                        }

                        // Child quantity for this variant is 1
                        child.QuantityForVariant[variant] = 1;
                    }
                }

                // "Varied" when any variant was unfitted or used a different part; otherwise
                // "Fitted". Children always carry "Varied".
                bomComponent.Parameters.SetParameter("Fitted", anyVariation ? "Varied" : "Fitted");

                // The primary is yielded before its children, so each child follows its parent in
                // the sequence.
                yield return bomComponent;

                if (parts != null)
                {
                    foreach (var child in parts.Values)
                    {
                        yield return child;
                    }
                }
            }
        }

        private void DoLoadDocument(string fileName)
        {
            // The document is loaded first; if that throws, the catalog and options are left as
            // they were.
            var document = BomDocument.Factory.LoadDocument(fileName);

            // The catalog is replaced before options are read, so ReadOptionFrom sees the new
            // catalog.
            Catalog = ActiveBomCatalog.Factory.CreateCatalog(Repository, document);

            ReadOptionFrom(document);
        }

        private void DoSaveDocument(string fileName)
        {
            var document = BomDocument.Factory.CreateDocument(Catalog);

            WriteOptionsTo(document);

            document.Save(fileName);
        }

        /// <summary>
        /// Document sections that are optional overwrite the current options only when present;
        /// absent sections keep the current values.
        /// </summary>
        private void ReadOptionFrom(IBomDocument document)
        {
            Options.ProductionQuantity = document.ProductionQuantity;

            Options.Currency = document.Currency;

            Options.SolutionsPerItem = document.Options.General.SolutionsPerItem;
            Options.SuppliersPerSolution = document.Options.General.SuppliersPerSolution;

            Options.IncludeNotFitted = document.Options.General.NotFitted;
            Options.IncludePcbParameters = document.Options.General.IncludePcbParameters;
            Options.IncludeDbParameters = document.Options.General.IncludeDbParameters;
            Options.IncludeVaultParameters = document.Options.General.IncludeVaultParameters;
            Options.IncludeCloudParameters = document.Options.General.IncludeCloudParameters;
            Options.IncludeDocumentParameters = document.Options.General.IncludeDocumentParameters;

            Options.FilterOutRiskySolutions = document.Options.General.FilterOutRiskySolutions;

            Options.DesignatorGrouping = document.Options.General.DesignatorGrouping;

            Options.SortOrder.AsCopyable().Assign(document.Options.SortOrder);
            // AutoSort is derived rather than stored: an empty saved sort order means automatic
            // sorting. This matches WriteOptionsTo, which saves an empty order whenever AutoSort
            // is on.
            Options.AutoSort = !Options.SortOrder.Any();

            Options.VisibleOrder.AsCopyable().Assign(document.Options.VisibleOrder);
            if (document.Options.VisibleOrder2.HasValue)
            {
                Options.VisibleColumns.AsCopyable().Assign(document.Options.VisibleOrder2.Value);
            }

            if (document.Options.CustomColumns.HasValue)
            {
                Options.CustomColumns.Set(document.Options.CustomColumns.Value);
            }

            if (document.Options.ColumnsAliases.HasValue)
            {
                Options.ColumnsAliases.Set(document.Options.ColumnsAliases.Value);
            }

            if (document.Options.FavoriteSuppliers.HasValue)
            {
                Options.FavoriteSuppliers.AsCopyable().Assign(document.Options.FavoriteSuppliers.Value);
            }

            if (document.Options.CheckOptions.HasValue)
            {
                Options.CheckOptions.Set(document.Options.CheckOptions.Value);
            }

            if (document.Options.LineNumbering.HasValue)
            {
                Options.LineNumbering.AsCopyable().Assign(document.Options.LineNumbering.Value);
            }

            if (document.Options.BomSets.HasValue)
            {
                Options.BomSets.AsCopyable().Assign(document.Options.BomSets.Value);
            }
        }

        /// <summary>
        /// Group and manufacturer-link parameters come from the Catalog, not from Options, and
        /// ReadOptionFrom does not read them back into Options. Unlike reading, every optional
        /// section is written here through its Value.
        /// </summary>
        private void WriteOptionsTo(IBomDocument document)
        {
            document.ProductionQuantity = Options.ProductionQuantity;

            document.Options.GroupParameters.Set(Catalog.GroupParameters);
            document.Options.ManufacturerLinkParameters.Value.Set(Catalog.ManufacturerLinkParameters);

            document.Currency = Options.Currency;

            document.Options.General.SolutionsPerItem = Options.SolutionsPerItem;
            document.Options.General.SuppliersPerSolution = Options.SuppliersPerSolution;

            document.Options.General.NotFitted = Options.IncludeNotFitted;
            document.Options.General.IncludePcbParameters = Options.IncludePcbParameters;
            document.Options.General.IncludeVaultParameters = Options.IncludeVaultParameters;
            document.Options.General.IncludeDbParameters = Options.IncludeDbParameters;
            document.Options.General.IncludeCloudParameters = Options.IncludeCloudParameters;
            document.Options.General.IncludeDocumentParameters = Options.IncludeDocumentParameters;

            document.Options.General.FilterOutRiskySolutions = Options.FilterOutRiskySolutions;

            document.Options.General.DesignatorGrouping = Options.DesignatorGrouping;

            // Reload if not doing automatic sorting, otherwise save as empty to maintain unsorted order
            document.Options.SortOrder.AsCopyable().Assign(!Options.AutoSort ? Options.SortOrder : SortOrderOption.CreateEmpty());
            document.Options.VisibleOrder.AsCopyable().Assign(Options.VisibleOrder);
            document.Options.VisibleOrder2.Value.AsCopyable().Assign(Options.VisibleColumns);

            document.Options.CustomColumns.Value.Set(Options.CustomColumns);
            document.Options.ColumnsAliases.Value.Set(Options.ColumnsAliases);
            document.Options.FavoriteSuppliers.Value.AsCopyable().Assign(Options.FavoriteSuppliers);
            document.Options.CheckOptions.Value.Set(Options.CheckOptions);

            document.Options.LineNumbering.Value.AsCopyable().Assign(Options.LineNumbering);
            document.Options.BomSets.Value.AsCopyable().Assign(Options.BomSets);
        }

        /// <summary>
        /// Compared case-insensitively, so "visiblecolumns" is ignored just like "VisibleColumns".
        /// </summary>
        private static readonly ISet<string> IgnoreChangingOptions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            nameof(IActiveBomManagerOptions.VisibleColumns),
            nameof(IActiveBomManagerOptions.LineNumbering),
            nameof(IActiveBomManagerOptions.CheckOptions)
        };
    }
}
