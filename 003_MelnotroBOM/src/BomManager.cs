using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Export;
using Melnotro.BOM.Options;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Filtering;
using Melnotro.BOM.ExpressionEvaluator;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Transforms;
using Melnotro.BOM.Validation;

namespace Melnotro.BOM
{
    /// <summary>
    /// Represents a BOM manager facilitating BOM creation and management for a single PCB project. The manager relies on an assigned <see cref="IBomRepository">repository</see> for retreiveing design data to build a BOM.
    /// </summary>
    public class BomManager: IBomManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BomManager"/> class using the given <see cref="repository"/>.
        /// </summary>
        /// <param name="repository">A <see cref="IBomRepository"/> instance that provides the BOM Manager with all the necessary design data to build a BOM.</param>
        public BomManager(IBomRepository repository)
        {
            this.repository = repository;
            Repository.AnalyticsMonitor.Scope = "BOM";
            DocumentFileName = Repository.DocumentFileName;
            options = new Lazy<BomManagerOptions>(CreateOptions);
            // Reading Value here forces the options to be created at once, so the lazy wrapper
            // only defers creation until the end of the constructor.
            this.options.Value.PropertyChanged += Options_PropertyChanged;

            // Runs after the handler is attached, so the repository starts with the same option
            // values that later changes will keep in step.
            UpdateRepositoryOptions();
        }

        #region Repository, Catalog and Schema related

        /// <summary> The repository for this manager. </summary>
        public IBomRepository Repository { get { return repository; } }
        
        /// <summary>
        /// Get the <see cref="IBomCatalog">catalog</see> used by this BOM Manager. 
        /// </summary>
        /// <remarks>
        /// The catalog will be updated, if one or more of its updatrd triggers is true, when this property is accessed.
        /// </remarks>
        public IBomCatalog Catalog
        {
            get
            {
                // The catalog is refreshed under the same lock that RefreshCatalog takes again;
                // Monitor locks are re-entrant, so the nested lock does not deadlock.
                lock (catalogLock)
                {
                    // Also true while the catalog is null, so the first read always builds it even
                    // though the flag was never set.
                    if (CatalogUpdateRequired)
                    {
                        using (new StringPoolContext())
                        {
                            RefreshCatalog();
                        }
                    }

                    return catalog;
                }
            }

            protected set { catalog = value; }
        }

        /// <summary>
        /// Get the <see href="IBomSchema">schema</see> associated with this BOM Manager. 
        /// </summary>
        /// <remarks>
        /// The schema will be updated, if one or more of its updatrd triggers is true, when this property is accessed.
        /// </remarks>
        public IBomSchema Schema
        {
            get
            {
                // The schema lock is held while the schema is rebuilt, and building it reads
                // Catalog, so the catalog lock is then taken inside this one.
                lock (schemaLock)
                {
                    if (SchemaUpdateRequired)
                    {
                        using (new StringPoolContext())
                        {
                            RefreshSchema();
                        }
                    }

                    return schema;
                }
            }
        }

        /// <summary>
        /// Returns true of there are issues related to manufacturer part numbers or manufacturer names that need to be resolved
        /// </summary>
        /// <remarks>This is the override method that should be implemented by the client application.</remarks>
        public virtual bool IssuesAvailable()
        {
            return false;
        }

        /// <summary>
        /// Returns any issues related to manufacturer part numbers or manufacturer name that need to be resolved
        /// </summary>
        /// <remarks>This is the override method that should be implemented by the client application.</remarks>
        public virtual IBomIssueSet GetIssues()
        {
            return new BomIssueSet();
        }
        #endregion

        #region Option related

        /// <summary>
        /// Gets the managers options.
        /// </summary>
        /// <remarks>This property is initialized so that accessing it is safe.</remarks>
        public IBomManagerOptions Options { get { return options.Value; } }

        #endregion

        #region Supplier data and currency related

        /// <summary>Gets a collection of variant names for this BOM manager.</summary>
        public virtual IEnumerable<string> Variants { get { return Enumerable.Empty<string>(); } }

        /// <summary>Gets the ordered collection of currency codes for this BOM manager based on the collection of currencies from the supplier data provider.</summary>
        public IEnumerable<string> AvailableCurrencies
        {
            get
            {
                return Repository.SupplierDataProvider.AvailableCurrencies.OrderBy(currency => currency, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>Gets a collection of supplier names allowed by the supplier data provider.</summary>
        public IContainsCollection<string> AllowedSuppliers
        {
            get
            {
                return Repository.SupplierDataProvider.AllowedSuppliers;
            }
        }

        /// <summary>
        /// Gets the full path to BOM document associated with this BOM manager.
        /// </summary>
        public string DocumentFileName { get; set; }

        /// <summary>
        /// Gets the full path to the PCB design file associated with this BOM manager.
        /// </summary>
        public string PcbDocumentFileName
        {
            get
            {
                return Repository.PcbDocumentFileName;
            }
        }
        #endregion

        #region Update and refresh related
        /// <summary>
        /// Gets a value indicating whether or not the manager needs to be updated.
        /// </summary>
        /// <value>
        /// <c>True</c> when the manager <see cref="CatalogUpdateRequired"/>, <see cref="SchemaUpdateRequired"/> or <see cref="SupplierDataUpdateRequired"/> is <c>true</c>; otherwise, <c>false</c>.
        /// </value>
        public bool UpdateRequired 
        {
            get { return CatalogUpdateRequired || SchemaUpdateRequired || SupplierDataUpdateRequired; }
        }

        /// <summary>
        /// Marks the catalog as needing an update if <see cref="deferredUpdate"/> is <c>true</c>; otherwise, the catalog and schema are refreshed immediately.
        /// </summary>
        /// <param name="deferredUpdate">
        /// <c>True</c> to mark the catalog as needing an update such that it will be autoamtically refreshed the next time it is accessed; otherwise, <c>false</c> to immediately trigger a refresh.
        /// </param>
        /// <param name="updateSupplierData">
        /// <c>True</c> to mark the supplier data as needing an update; otherwise, <c>false</c>.
        /// </param>
        public void Update(bool deferredUpdate, bool updateSupplierData)
        {
            // While the repository is compiling, the request is dropped and is not remembered, so
            // the caller must ask again afterwards.
            if (Repository.InCompilation)
            {
                return;
            }

            // The cache is cleared before any refresh so that a rebuild cannot read design data
            // from before the change.
            Repository.InvalidateCache();

            if (updateSupplierData)
            {
                SupplierDataUpdateRequired = true;
            }

            if (deferredUpdate)
            {
                CatalogUpdateRequired = true;
                SchemaUpdateRequired = true;
            }
            else
            {
                using (new StringPoolContext())
                {
                    // The catalog must be refreshed before the schema, because the schema copies
                    // its components from the current catalog.
                    RefreshCatalog();
                    RefreshSchema();
                }
            }
        }

        /// <summary>
        /// Marks the schema as needing an update if <see cref="deferredUpdate"/> is <c>true</c>; otherwise, the schema is refreshed immediately.
        /// </summary>
        /// <param name="deferredUpdate">
        /// <c>True</c> to mark the schema as needing an update such that it will be automatically refreshed the next time it is accessed; otherwise, <c>false</c> to immediately trigger a refresh.
        /// </param>
        public void UpdateSchema(bool deferredUpdate)
        {
            if (Repository.InCompilation)
            {
                return;
            }

            if (deferredUpdate)
            {
                SchemaUpdateRequired = true;
            }
            else
            {
                using (new StringPoolContext())
                {
                    RefreshSchema();
                }
            }
        }

        /// <summary>
        /// Updates the supplier data retaining lowest price and in-stock quantity for each catalog item if the related option is enabled.
        /// </summary>
        /// <returns>An aggregated result of the supplier data update.</returns>
        public IAggregateResult UpdateSupplierData(bool fullUpdate)
        {
            // The flag is cleared before the update runs, so a failing update does not cause a
            // retry on the next catalog refresh.
            SupplierDataUpdateRequired = false;
            // Reading Catalog here may first rebuild a stale catalog, and that rebuild runs with
            // the flag already cleared, so supplier data is fetched only once.
            return Catalog.UpdateSupplierData(fullUpdate);
        }

        /// <summary>
        /// Updates the supplier data asynchronously retaining lowest price and in-stock quantity for each catalog item if the related option is enabled.
        /// </summary>
        /// <returns>An aggregated task creating an aggregated result of the supplier data update.</returns>
        public Task<IAggregateUpdateResult> UpdateSupplierDataAsync(bool fullUpdate)
        {
            SupplierDataUpdateRequired = false;
            return Catalog.UpdateSupplierDataAsync(fullUpdate);
        }

        /// <summary>
        /// Updates the supplier data asynchronously retaining lowest price and in-stock quantity for each catalog item if the related option is enabled.
        /// </summary>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> to cancel updating.</param>
        /// <returns>An aggregated task creating an aggregated result of the supplier data update.</returns>
        public Task<IAggregateUpdateResult> UpdateSupplierDataAsync(CancellationToken cancellationToken, bool fullUpdate)
        {
            SupplierDataUpdateRequired = false;
            return Catalog.UpdateSupplierDataAsync(cancellationToken, fullUpdate);
        }
          /// <summary>
        /// Occurs when the BOM <see cref="IBomManager.Schema">schema</see> changes.
        /// </summary>
        public event EventHandler SchemaChanged;

        /// <summary>
        /// Creates and exports a Bom Schema to a format determined by the <see cref="System.String">exporterName</see>.
        /// </summary>
        /// <param name="exporterName">The name of the exporter to user.</param>
        /// <param name="fileName">The path and filename to save the schema to.</param>
        /// <param name="encoding">The <see cref="System.Text.Encoding">text encoding</see> used to export the schema. Ignored if not CSV or TSV </param>
        public void Export(string exporterName, string fileName, System.Text.Encoding encoding)
        {
            IBomExportManager exportManager = BomExportFactory.ExportManager;
            IBomExportConfiguration config = exportManager.CreateExportConfiguration(fileName);
            config.Encoding = encoding;

            exportManager.Export(exporterName, this, config, null);
        }
        #endregion
        #region Protected implementation
        /// <summary>
        /// Creates the <see cref="IBomCatalog"/> instance to be assigned to the <see cref="BomManager.Catalog"/> property.
        /// </summary>
        /// <remarks>This method is a factory method for creating the <see cref="IBomCatalog"/> used by the <see cref="BomManager.Catalog"/> property.</remarks>
        protected virtual IBomCatalog CreateBomCatalog()
        {
            return BomCatalog.Factory.CreateCatalog(Repository);
        }

        /// <summary>
        /// Factory method for creating BomManagerOptions. This method is called by the lazy loader expression assigned to this.options.
        /// </summary>
        /// <remarks>This method is a factory method for creating the <see cref="IBomManagerOptions">manager options</see> used by the <see cref="Options"/> property.</remarks>
        protected virtual BomManagerOptions CreateOptions()
        {
            return new BomManagerOptions(this);
        }

        /// <summary>
        /// Gets a value indicating whether or not the catalog needs to be re-created and refreshed.
        /// The value will be <c>true</c> if the catalog instance is not yet initialized, or someone changed the <see cref="BomManager.CatalogUpdateRequired">update</see> trigger directly.
        /// </summary>
        protected bool CatalogUpdateRequired
        {
            // The flag alone is not enough; a null catalog always counts as needing an update.
            get { return catalog == null || catalogUpdateRequired; }
            set { catalogUpdateRequired = value; }
        }

        /// <summary>
        /// Gets a value indicating whether or not the schema needs to be re-created and refreshed.
        /// The value will be <c>true</c> if the schema instance is not yet initialized, or someone changed the <see cref="BomManager.SchemaUpdateRequired">update</see> trigger directly.
        /// </summary>
        protected bool SchemaUpdateRequired
        {
            get { return schema == null || schemaUpdateRequired; }
            set { schemaUpdateRequired = value; }
        }

        /// <summary>
        /// Gets a value indicating whether or not the supplier data needs to be refreshed.
        /// </summary>
        protected bool SupplierDataUpdateRequired
        {
            get { return supplierDataUpdateRequired; }
            set { supplierDataUpdateRequired = value; }
        }

        /// <summary>
        /// Encapsulates <see cref="SchemaChanged"/> event trigger for derived implementation.
        /// </summary>
        protected virtual void OnSchemaChange()
        {
            if (SchemaChanged != null)
            {
                SchemaChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Monitor for capturing timing and feature availability.
        /// </summary>
        protected IAnalyticsMonitor AnalyticsMonitor { get { return Repository.AnalyticsMonitor; } }
        #endregion
        #region Private implementation
        /// <summary>
        /// Only these option names cause the catalog to be rebuilt; every other option change
        /// rebuilds just the schema, and names are matched case-insensitively.
        /// </summary>
        private static readonly ISet<string> CatalogChangingOptions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) 
        { 
            "IncludeNotFitted", "IncludeDocumentParameters", "IncludeVaultParameters", "IncludeDbParameters", "IncludeDbParametersInVariations",
            "UseCurrentVariant", "VariantName", "GroupParameters", "IncludePcbParameters", "IncludeCloudParameters" 
        };
        
        // the repository this BomManager is for
        private readonly IBomRepository repository;

        // BomManager options initialized on demand (i.e. first use).
        private readonly Lazy<BomManagerOptions> options;

        // lazy placeholder for the catalog, updated as required
        private IBomCatalog catalog;

        // lazy placeholder for the schema, updated as required
        private IBomSchema schema;

        // used to synchronize access to the schema
        private readonly object schemaLock = new object();

        // used to synchronize access to the catalog
        private readonly object catalogLock = new object();

        // to signal the need to update the catalog
        private volatile bool catalogUpdateRequired = true;

        // to signal the need to update the schema
        private volatile bool schemaUpdateRequired = true;

        // to signal the need to update supplier data
        private volatile bool supplierDataUpdateRequired;

        // refreshes the catalog. invoked by accessing the Catalog property if CatalogUpdateRequired is true.
        private void RefreshCatalog()
        {
            lock (catalogLock)
            {
                using (AnalyticsMonitor.TrackTiming("RefreshCatalog"))
                {
                    // The flag is cleared before the rebuild, so if the rebuild throws, the
                    // catalog is not rebuilt on the next read unless it is still null.
                    CatalogUpdateRequired = false;

                    if (catalog == null)
                    {
                        // A new catalog is created on the first refresh only; after that the same
                        // instance is updated in place, so anyone holding a reference sees the
                        // changes.
                        catalog = CreateBomCatalog();
                    }
                    else
                    {
                        catalog.Update(false);
                    }

                    if (SupplierDataUpdateRequired)
                    {
                        AnalyticsMonitor.TrackFeature("UpdateSupplierData");
                        SupplierDataUpdateRequired = false;
                        // In this case a full supplier update (true) runs as part of the refresh,
                        // unlike the caller-chosen mode in UpdateSupplierData.
                        catalog.UpdateSupplierData(true);
                    }
                }
            }
        }

        // refreshes the schema. invoked by accessing the Schema property if SchemaUpdateRequired is true.
        private void RefreshSchema()
        {
            lock (schemaLock)
            {
                using (AnalyticsMonitor.TrackTiming("RefreshSchema"))
                {
                    SchemaUpdateRequired = false;
                    schema = CreateSchema();
                }
            }

            // Raised after the lock is released, so handlers can read Schema without holding the
            // schema lock when they run.
            OnSchemaChange();
        }

        private IBomSchema CreateSchema()
        {
            IBomSchema newSchema = BomSchema.Factory.CreateSchema(this);
            // Components are assigned before the transforms run, because the filter and group
            // steps build their results from this list.
            newSchema.Components.Assign(GetComponents(newSchema));
            // The transforms may return a new schema instance, which is why the variable is passed
            // by reference.
            SchemaTransforms.TransformSchema(ref newSchema);
            return newSchema;
        }

        /// <summary>
        /// Gets a collection of components used to populate the BOM. 
        /// </summary>
        /// <param name="schema">The <see cref="IBomSchema">BOM schema</see> to retrieve the components for.</param>
        /// <returns>An enumeration of <see cref="IBomComponent">BOM components</see> to be used to populate the schema.</returns>
        /// <remarks>
        /// This is a factory method for retrieving components used by the <see cref="BomManager.Schema">BOM schema</see> retrieved from the <see cref="BomManager.Catalog">BOM catalog</see>.
        /// Derived managers can extract their own components and manipulate the schema accordingly during compilation by overriding this method.
        /// </remarks>
        protected virtual IEnumerable<IBomComponent> GetComponents(IBomSchema schema)
        {
            foreach (var component in Repository.ComponentsForPhysicalDocument())
            {
                IBomCatalogItem catalogItem = Catalog.Items.Find(component);
                // Components with no catalog entry or with no Primary are left out of the BOM
                // without any message.
                if (catalogItem == null)
                {
                    continue;
                }

                // Each component is copied into the new schema, so later transforms never change
                // the catalog's own items.
                IBomComponent transformedComp = schema.Factory.CreateComponent(schema, catalogItem, component);

                yield return transformedComp;
            }
        }

        /// <summary>
        /// Gets the transforms that are applied to the <see cref="BomManager.Schema">BOM schema</see> during the compilation step.
        /// </summary>
        /// <remarks>
        /// Schema transforms are applied in the order they appear in the enumeration.
        /// This is a factory method for retrieving the transforms used during <see href="BomManager.Schema">BOM schema</see> compilation.
        /// </remarks>
        protected virtual IEnumerable<IBomSchemaTransform> SchemaTransforms
        {
            get
            {
                // 1. by the option set, filter
                if (!String.IsNullOrEmpty(Options.Filter))
                {
                    // The filter runs first, so grouping sees only the components that pass the
                    // filter and group counts leave out the filtered ones.
                    yield return FilterTransform.Filter(Options.Filter);
                }

                // 2. if not a flat BOM, group
                if (!Options.FlatBOM)
                {
                    yield return GroupTransform.Parameters(Options.GroupParameters.CheckParameterNames);
                }

                // 3. the definitions of the parameters the lines have (the columns of the exports)
                yield return ParameterDefinitionsTransform.Default;
            }
        }

        /// <summary>
        /// Updates the schema totals.
        /// </summary>
        /// <param name="schema">The schema to update totals for.</param>
        protected internal virtual void UpdateTotals(IBomSchema schema)
        {
            TotalsTransform.Default.TransformSchema(schema);
        }

        private void Options_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnOptionsPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Marks the catalog and schema as needing an update.
        /// </summary>
        /// <param name="propertyName">The name of the property that triggered the modification event.</param>
        protected virtual void OnOptionsPropertyChanged(string propertyName)
        {
            // The catalog is rebuilt only for the listed options, but the schema is rebuilt after
            // every option change, even unrelated ones.
            if (CatalogChangingOptions.Contains(propertyName))
            {
                CatalogUpdateRequired = true;
            }

            SchemaUpdateRequired = true;

            // Pushes every option on each change, not just the one that changed, so the repository
            // cannot drift out of step with the options.
            UpdateRepositoryOptions();
        }

        private void UpdateRepositoryOptions()
        {
            Repository.Options.IncludeNotFitted = Options.IncludeNotFitted;
            Repository.Options.IncludePcbParameters = Options.IncludePcbParameters;
            Repository.Options.IncludeDbParameters = Options.IncludeDbParameters;
            Repository.Options.IncludeDbParametersInVariations = Options.IncludeDbParametersInVariations;
            Repository.Options.IncludeCloudParameters = Options.IncludeCloudParameters;
            Repository.Options.IncludeDocumentParameters = Options.IncludeDocumentParameters;
            Repository.Options.UseCurrentVariant = Options.UseCurrentVariant;
            Repository.Options.VariantName = Options.VariantName;
        }
        #endregion
    } //BomManager
}
