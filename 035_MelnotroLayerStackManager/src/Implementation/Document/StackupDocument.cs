/*
 * Builds a stackup document on a child DI container of the component's container: it wires a data
 * source, editor, feature-set manager, layer schema data source and material services, then either
 * loads a bundled template, restores an empty document or loads the provider's document data.
 * Completed or rolled-back transactions call back into AfterCompleteDocumentChanges or
 * AfterRollBackDocumentChanges. These pick the technology component from the data context's
 * feature set, swap the document services provider when it changes, rebuild the layer schema and
 * post-process the data model, editor and technology component in a fixed order. Two flags keep
 * the layer schema commit handler and RebuildLayerSchema from re-entering each other. File name
 * and name follow the data provider through its events, and Dispose detaches them before disposing
 * the services provider and the container.
 */
namespace Melnotro.LayerStackManager.Implementation.Document
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Transactions;
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.ExtensibleLibraries.Service;
    using Melnotro.Infrastructure;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Components;
    using Melnotro.Infrastructure.Composition;
    using Melnotro.Infrastructure.Data;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Features;
    using Melnotro.Infrastructure.Features.Service;
    using Melnotro.Infrastructure.Globalization;
    using Melnotro.Infrastructure.Interactivity;
    using Melnotro.Infrastructure.IO;
    using Melnotro.Infrastructure.Mapping;
    using Melnotro.Infrastructure.Messaging;
    using Melnotro.Infrastructure.Services.Logging;
    using Melnotro.Infrastructure.Tasks;
    using Melnotro.Infrastructure.Transactions;
    using Melnotro.Infrastructure.UndoRedo;
    using Melnotro.Infrastructure.Validation;
    using Melnotro.ImpedanceCalculator;
    using Melnotro.LayerStackManager.Component;
    using Melnotro.LayerStackManager.Implementation.DataModel;
    using Melnotro.LayerStackManager.Implementation.DataSource;
    using Melnotro.LayerStackManager.Implementation.Document.Configuration;
    using Melnotro.LayerStackManager.Implementation.Editors;
    using Melnotro.LayerStackManager.Implementation.Messages;
    using Melnotro.LayerStackManager.Implementation.TypeExtensionService;
    using Melnotro.LayerStackManager.LayerSchema;
    using Melnotro.LayerStackManager.Messages;
    using Melnotro.LayerStackManager.Parts;
    using Melnotro.LayerStackManager.Services;
    using Melnotro.LayerStackManager.Validation;
    using Melnotro.MaterialLibrary;

    /// <summary>
    /// Represents a stackup document
    /// </summary>
    internal class StackupDocument : IStackupDocumentInternal, IStackupDocument, IDisposable, IStackupDocumentData, ISourceDefinition, IServiceClient, ILinkedObjectsProvider
    {
        /// <summary>
        /// Backing field for DimPreferences; it is first set in the constructor before the data
        /// provider's SetPrecisions call receives the document.
        /// </summary>
        private DimPreferences dimPreferences;
        private string documentFileName;
        private string documentName;
        /// <summary>
        /// True only while LayerSchemaDataSource_PropertyChanged commits schema changes to the
        /// sources; RebuildLayerSchema returns at once while it is set, so a rebuild reached during
        /// a commit cannot replace the sources being written to.
        /// </summary>
        private bool commitingLayerSchemaChanges;
        /// <summary>
        /// True only while RebuildLayerSchema runs; the schema HasChanges handler ignores
        /// notifications then, so setting sources, adding material properties and resetting changes
        /// are never committed back to the sources.
        /// </summary>
        private bool rebuildingLayerSchema;

        /// <summary>
        /// Initializes a new instance of the <see cref="StackupDocument"/> class.
        /// </summary>
        /// <param name="component">The LSM component.</param>
        /// <param name="integrationServicesProvider">The integration services provider.</param>
        public StackupDocument(LayerStackManagerComponent component, IStackupIntegrationServicesProvider integrationServicesProvider)
          : this(component, integrationServicesProvider.DataProvider, integrationServicesProvider)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StackupDocument"/> class.
        /// </summary>
        /// <param name="component">The LSM component.</param>
        /// <param name="stackupDocumentDataProvider">The stackup document data provider.</param>
        public StackupDocument(LayerStackManagerComponent component, IStackupDocumentDataProvider stackupDocumentDataProvider)
          : this(component, stackupDocumentDataProvider, null)
        {
        }

        /// <summary>
        /// Both public constructors end here; integrationServicesProvider is null when the
        /// data-provider overload is used, which leaves IntegrationServicesProvider and
        /// IntegrationEditor null. The numbered steps run in order: the container must be
        /// configured before anything is resolved from it, and the data source and editor exist
        /// before the document is set up in step 7.
        /// </summary>
        private StackupDocument(LayerStackManagerComponent component, IStackupDocumentDataProvider documentDataProvider, IStackupIntegrationServicesProvider integrationServicesProvider)
        {
            // save args
            this.LsmComponent = component;

            // create DI container for document
            this.DocumentContainer = component.ComponentContainer.CreateChildContainer();

            // Any exception in the steps below disposes the child container and rethrows, so a
            // document that failed to build leaves no live container behind.
            try
            {
                // 1. Create document container and register standard services
                Config.SetupDocumentContainer(this, this.DocumentContainer);

                // 2. Resolve direct dependencies
                this.IntegrationServicesProvider = integrationServicesProvider;
                // The provider is used directly from here on (IsReadOnly, file name, name, events,
                // setup), so a null provider fails inside this try block and triggers the cleanup
                // in the catch.
                this.DocumentDataProvider = documentDataProvider;
                // Null when no integration services provider was passed; Save relies on the
                // null-conditional call for that case.
                this.IntegrationEditor = integrationServicesProvider?.IntegrationEditor;
                // Taken from the provider once. Afterwards only SetReadOnlyMode changes it.
                this.IsReadOnly = this.DocumentDataProvider.IsReadOnly;

                // 3. Create child services
                this.DataSource = new DocumentDataSource(this);
                // Only a change of the data source's HasChanges is forwarded as
                // DocumentHasChangesEvent; every other property name is ignored.
                this.DataSource.PropertyChanged += (s, e) =>
                {
                    // nameof yields the plain member name "HasChanges", which is what the data
                    // source reports in PropertyName.
                    if (e.PropertyName == nameof(this.DataSource.HasChanges))
                    {
                        this.OnDocumentHasChangesEvent();
                    }
                };

                // IsLoadingNewDocumentData becomes true when a scope is created and false when one
                // completes. The setup methods open such a scope so that
                // AfterCompleteDocumentChanges sees the flag and rebuilds the layer schema and
                // imports the stackup for the loaded data.
                this.LoadingNewDocumentDataScopeManager = new NestedScopeManager<NestedScope>(
                  onScopeCompleted: scope => this.IsLoadingNewDocumentData = false,
                  onScopeError: null,
                  onScopeDisposing: null,
                  onScopeCreated: scope => this.IsLoadingNewDocumentData = true,
                  onScopeNested: null);

                // The editor is built after the data source and the scope manager and receives the
                // document itself.
                this.DocumentEditor = new StackupDocumentEditor(this);

                // Exposed to the layer schema machinery through IServiceClient.Service.
                this.LayerTypeExtensionService = new LayerTypeExtensionService(this);
                
                // 4. Resolve child services
                this.Messenger = this.DocumentContainer.TryResolve<IMessenger>();
                // FeatureSetManager and LayerSchemaDataSource use Resolve and are required;
                // Messenger and MaterialLibrary use TryResolve and may be null, which is why
                // messages are sent with ?. and RebuildLayerSchema falls back to
                // DefaultMaterialLibrary.
                this.FeatureSetManager = this.DocumentContainer.Resolve<IFeatureSetManager>();
                this.LayerSchemaDataSource = this.DocumentContainer.Resolve<IExtensibleLibraryDataSource>();
                this.MaterialLibrary = this.DocumentContainer.TryResolve<IMaterialLibrary>();
                // The first impedance calculator component the loader reports, or null when none
                // is loaded.
                this.ImpedanceCalculatorComponent = this.ComponentLoader.GetAllComponents<IImpedanceCalculatorComponent>().FirstOrDefault();

                // 5. Resolve various services
                this.InternalInteractiveProcessFactory = this.DocumentContainer.Resolve<IInteractiveProcessFactory>();
                // The mapper obtained for the material schema mapping converts material property
                // definitions into layer PropertyDefinitions in
                // ExtendLayerSchemaWithMaterialProperties.
                var mapperProvider = this.DocumentContainer.Resolve<IMapperProvider>();
                this.MaterialSchemaMapper = mapperProvider.GetMapper(Config.MaterialSchemaMapping);

                // 6. Register event handlers
                this.FeatureSetManager.NegotiateFeatureSet += this.OnNegotiateFeatureSet;
                this.FeatureSetManager.FeatureSetChanging += this.OnFeatureSetChanging;

                // These go through the private setters and raise the name events, but no outside
                // handler can be attached while the constructor runs.
                this.DocumentFileName = this.DocumentDataProvider.DocumentFileName;
                this.DocumentName = this.DocumentDataProvider.DocumentName;
                // Schema change notifications are watched so pending schema changes are committed
                // to the sources as soon as HasChanges turns true.
                this.LayerSchemaDataSource.PropertyChanged += this.LayerSchemaDataSource_PropertyChanged;
                this.DocumentDataProvider.DocumentFileNameChangedEvent += this.DocumentDataProvider_DocumentFileNameChangedEvent;
                this.DocumentDataProvider.DocumentNameChangedEvent += this.DocumentDataProvider_DocumentNameChangedEvent;
                // An as-is unit, auto precision preference is the default before the provider
                // applies its precisions to the document.
                this.DimPreferences = DimPreferences.CreateAsIsUnitAutoPrecisionPreferences();
                this.DocumentDataProvider.SetPrecisions(this);

                // 7. Setup document
                if (this.DocumentDataProvider.CreateNewDocument)
                {
                    // create new document from template
                    this.SetupDefaultDocument();
                }
                else
                {
                    // load known document 
                    this.SetupDocument();
                }

                // Setup itself makes changes, so they are cleared here; a freshly created or
                // loaded document therefore starts with HasChanges false.
                this.DataSource.ResetChanges();
            }
            catch
            {
                // clean up components
                this.DocumentContainer.Dispose();
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

        /// <summary>
        /// Teardown order is: detach from the data provider's events, drop this document's own
        /// event subscribers, detach and dispose the services provider, then dispose the container
        /// that owns the document-level services.
        /// </summary>
        public void Dispose()
        {
            // Ensure to unsubscribe from DocumentDataProvider events to avoid potential memory leaks when not disposing the document provided by the integration.
            this.DocumentDataProvider.DocumentFileNameChangedEvent -= this.DocumentDataProvider_DocumentFileNameChangedEvent;
            // Without these removals the provider, which can outlive the document, would keep the
            // document reachable through its event delegates.
            this.DocumentDataProvider.DocumentNameChangedEvent -= this.DocumentDataProvider_DocumentNameChangedEvent;

            // also clear own subscribers
            foreach (var handler in this.DocumentFileNameChangedEvent?.GetInvocationList()?.OfType<EventHandler>() ?? Enumerable.Empty<EventHandler>())
            {
                // The handlers come from a snapshot taken by GetInvocationList, so removing them
                // one by one while iterating is allowed; the ?. and Enumerable.Empty fallback make
                // the loop a no-op when nothing is subscribed.
                this.DocumentFileNameChangedEvent -= handler;
            }

            foreach (var handler in this.DocumentNameChangedEvent?.GetInvocationList()?.OfType<EventHandler>() ?? Enumerable.Empty<EventHandler>())
            {
                this.DocumentNameChangedEvent -= handler;
            }

            // DocumentServices is only non-null after a technology component created a provider in
            // PostProcessFeatureSetChanges.
            if (this.DocumentServices != null)
            {
                this.DocumentServices.DocumentServicesChanged -= this.OnDocumentServicesProviderServicesChanged;
                this.DocumentServices.Dispose();
                // Cleared after disposal so a second Dispose call skips this block.
                this.DocumentServices = null;
            }

            this.DocumentContainer.Dispose();
        }

        #region document level services

        internal LayerStackManagerComponent LsmComponent { get; }

        /// <summary>
        /// Delegates to the data source; the document keeps no tracker of its own.
        /// </summary>
        public ObjectStateTracker DataStateTracker => this.DataSource.DataStateTracker;

        public IStackupIntegrationServicesProvider IntegrationServicesProvider { get; }

        public IStackupDocumentDataProvider DocumentDataProvider { get; }

        public IStackupIntegrationEditor IntegrationEditor { get; }

        /// <summary>
        /// The component loader is taken from the owning component, not from the document
        /// container.
        /// </summary>
        private IComponentLoader ComponentLoader => this.LsmComponent.ComponentLoader;

        internal IDIContainer DocumentContainer { get; }

        private IMessenger Messenger { get; }

        private IExtensibleLibraryService LayerTypeExtensionService { get; }

        private IInteractiveProcessFactory InternalInteractiveProcessFactory { get; }

        /// <summary>
        /// Set through SetExternalInteractiveProcessFactory; when non-null it takes precedence over
        /// the factory resolved from the container.
        /// </summary>
        private IInteractiveProcessFactory ExternalInteractiveProcessFactory { get; set; }

        private IMaterialLibrary MaterialLibrary { get; }

        private IImpedanceCalculatorComponent ImpedanceCalculatorComponent { get; }

        internal IFeatureSetManager FeatureSetManager { get; }

        #endregion

        #region document id

        /// <summary>
        /// Gets the unique identifier of this document instance.
        /// </summary>
        public Guid DocumentId { get; protected set; }

        #endregion

        #region document data

        /// <summary>
        /// Owns the stackup, the change state and the transaction scopes that call back into
        /// AfterCompleteDocumentChanges and AfterRollBackDocumentChanges.
        /// </summary>
        internal DocumentDataSource DataSource { get; }

        /// <summary>
        /// Gets the stackup.
        /// </summary>
        public IStackup Stackup => this.DataSource.Stackup;

        /// <summary>
        /// The cloned stackup data comes from the data source and is wrapped in a new data model
        /// bound to this document.
        /// </summary>
        public StackupDataModel CloneStackup()
        {
            return new StackupDataModel(this, this.DataSource.CloneStackup());
        }

        #endregion

        #region document data source

        /// <summary>
        /// Written only by the scope manager callbacks set up in the constructor.
        /// </summary>
        internal bool IsLoadingNewDocumentData { get; private set; }

        internal NestedScopeManager<NestedScope> LoadingNewDocumentDataScopeManager { get; }

        public IMapper ApiToModelMapper => this.DataSource.ApiToModelMapper;

        public IValidationResult ValidationResult => this.DataSource.ValidationResult;

        /// <summary>
        /// Falls back to the container's factory whenever no external factory has been set or it
        /// was reset to null.
        /// </summary>
        internal IInteractiveProcessFactory InteractiveProcessFactory => this.ExternalInteractiveProcessFactory ?? this.InternalInteractiveProcessFactory;

        #endregion

        #region document editor

        /// <summary>
        /// Exposed through both IStackupDocumentEditor and IStackupDocumentEditorInternal.
        /// </summary>
        private StackupDocumentEditor DocumentEditor { get; }

        #endregion

        #region document technology

        /// <summary>
        /// Chosen only in PostProcessFeatureSetChanges and null until a feature set has been
        /// processed; PostProcessDataChanges calls into it directly, so a post-processed data
        /// change needs a technology component chosen first.
        /// </summary>
        private IStackupTechnologyComponent TechnologyComponent { get; set; }

        /// <summary>
        /// Created by the technology component for this document and replaced, with the old one
        /// disposed, whenever the technology component changes.
        /// </summary>
        private IStackupDocumentServicesProvider DocumentServices { get; set; }

        #endregion

        #region layer schema

        /// <summary>
        /// Holds the layer type schema assembled from the technology component's sources plus this
        /// document as the last source.
        /// </summary>
        public IExtensibleLibraryDataSource LayerSchemaDataSource { get; }

        private IMapper MaterialSchemaMapper { get; }

        /// <summary>
        /// The technology component's default materials, or the container entry named
        /// "DefaultMaterialLibrary" when the component has none or no component is active; used
        /// only when no MaterialLibrary was resolved.
        /// </summary>
        private IEntityLibrary DefaultMaterialLibrary { get; set; }

        #endregion

        #region document properties

        /// <summary>
        /// Gets or sets the measurement preferences of the document.
        /// </summary>
        public DimPreferences DimPreferences
        {
            get { return this.dimPreferences; }
            set
            {
                // Assigning a value that compares equal raises no event.
                if (this.dimPreferences == value)
                {
                    return;
                }

                this.dimPreferences = value;
                this.OnDocumentDimPreferencesChangedEvent();
            }
        }

        /// <summary>
        /// Occurs when the measurement preferences of the document have been changed.
        /// </summary>
        public event EventHandler DocumentDimPreferencesChanged;

        private void OnDocumentDimPreferencesChangedEvent()
        {
            this.DocumentDimPreferencesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets the document file name (<see cref="string.Empty"/> if document is not associated with a file)
        /// </summary>
        public string DocumentFileName
        {
            get { return this.documentFileName; }
            private set
            {
                // Strings compare by value, so re-reading the same file name from the provider
                // raises nothing.
                if (this.documentFileName == value)
                {
                    return;
                }

                this.documentFileName = value;
                this.OnDocumentFileNameChangedEvent();
            }
        }

        /// <summary>
        /// Gets the document name (<see cref="string.Empty"/> if document is not associated with a file)
        /// </summary>
        public string DocumentName
        {
            get
            {
                return this.documentName;
            }

            private set
            {
                // As with the file name, only an actual change raises DocumentNameChangedEvent.
                if (this.documentName == value)
                {
                    return;
                }

                this.documentName = value;
                this.OnDocumentNameChangedEvent();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the document is read-only.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the document has changes that have not been saved.
        /// If the document is linked to a file, HasChanges is true if any unsaved changes are present and false if
        /// the file on disk and the unsaved document content are identical. If the document is not linked to a file
        /// HasChanges is true if any undoable document change was performed since loading a default template or since
        /// the last save/ save as operation.
        /// </summary>
        public bool HasChanges => this.DataSource.HasChanges;

        /// <summary>
        /// Saves the document.
        /// </summary>
        public void Save()
        {
            // The provider saves first; the integration editor and data source are reset only
            // after it returns, so a failing save leaves HasChanges true.
            this.DocumentDataProvider.Save(this);
            this.IntegrationEditor?.ResetChanges();
            this.DataSource.ResetChanges();
        }

        /// <summary>
        /// Works only for file-based providers and writes to the current DocumentFileName in the
        /// given format; any other provider makes this a no-op. Unlike Save, it resets only the
        /// data source, not the integration editor.
        /// </summary>
        public void SaveSilentToFile(StackupDocumentFormat format = null)
        {
            if (this.DocumentDataProvider is IFileStackupDocumentDataProvider fileDataProvider)
            {
                fileDataProvider.SaveAs(this, this.DocumentFileName, format);
                this.DataSource.ResetChanges();
            }
        }

        /// <summary>
        /// Occurs after <see cref="HasChanges"/> has changes.
        /// </summary>
        public event EventHandler DocumentHasChangesEvent;

        private void OnDocumentHasChangesEvent()
        {
            this.DocumentHasChangesEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs after <see cref="DocumentFileName"/> has changed.
        /// </summary>
        public event EventHandler DocumentFileNameChangedEvent;

        private void OnDocumentFileNameChangedEvent()
        {
            this.DocumentFileNameChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs after <see cref="DocumentName"/> has changed.
        /// </summary>
        public event EventHandler DocumentNameChangedEvent;

        private void OnDocumentNameChangedEvent()
        {
            this.DocumentNameChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region document data change processing

        /// <summary>
        /// Runs after a document transaction completes, in a fixed order: feature set changes first
        /// (they may swap the technology component), then the layer schema rebuild, then the
        /// stackup import, then data post-processing, and only last the change events, so observers
        /// see the finished state. For example, loading a new document with an unchanged technology
        /// still rebuilds the schema and imports, because IsLoadingNewDocumentData is true.
        /// </summary>
        internal void AfterCompleteDocumentChanges(IDataTransactionScope scope, DocumentDataContext dataContext, ObjectStateTracker transactionStateTracker)
        {
            // post-process completed document changes
            var documentDataTransactionContext = new StackupDocumentDataTransactionContext(this, dataContext, scope, transactionStateTracker);

            // post-process feature set changes before any other document changes
            var technologyComponentChanged = false;
            // When the transaction did not change the feature set, technologyComponentChanged
            // stays false and the technology component is not re-evaluated.
            if (documentDataTransactionContext.IsFeatureSetChanged)
            {
                this.PostProcessFeatureSetChanges(documentDataTransactionContext, out technologyComponentChanged);
            }

            // For undo/redo and loading a new document and changed type extensions, rebuild the layer schema
            if (technologyComponentChanged || this.IsLoadingNewDocumentData || documentDataTransactionContext.IsTypeExtensionsChanged)
            {
                this.RebuildLayerSchema();
            }

            // For undo/redo and loading a new document notify document importer of technology component final stackup data
            if (technologyComponentChanged || this.IsLoadingNewDocumentData)
            {
                // Skipped when no document services provider exists.
                this.DocumentServices?.StackupImporter.ImportStackup(documentDataTransactionContext);
            }

            // post-process data changes before notifying observers of the changes
            if (!documentDataTransactionContext.IsUndoRedo)
            {
                // Undo and redo transactions skip post-processing; for other transactions it runs
                // after the schema rebuild and import above.
                this.PostProcessDataChanges(documentDataTransactionContext);
            }

            // fire change event
            if (technologyComponentChanged)
            {
                // A technology change also replaced the document services provider, so both events
                // are raised.
                this.OnTechnologyComponentChanged();
                this.OnDocumentServicesChanged();
            }
        }

        /// <summary>
        /// Hook called before a document transaction commits; it does nothing here.
        /// </summary>
        internal void BeforeCommitDocumentChanges(IDataTransactionScope scope, DocumentDataContext dataContext, ObjectStateTracker transactionStateTracker)
        {
        }

        /// <summary>
        /// After a rollback the technology component is re-evaluated from the rolled-back feature
        /// set unconditionally; no import, post-processing or change events follow, only a schema
        /// rebuild when the component differs.
        /// </summary>
        internal void AfterRollBackDocumentChanges(IDataTransactionScope scope, DocumentDataContext dataContext, ObjectStateTracker transactionStateTracker)
        {
            // post-process completed document changes
            var documentDataTransactionContext = new StackupDocumentDataTransactionContext(this, dataContext, scope, transactionStateTracker);

            // Notify technology components that feature set has changed
            bool technologyComponentChanged;
            this.PostProcessFeatureSetChanges(documentDataTransactionContext, out technologyComponentChanged);

            // After rollback of document changes a new layer schema must be built from current feature set (undone version of it)
            if (technologyComponentChanged)
            {
                this.RebuildLayerSchema();
            }
        }

        /// <summary>
        /// Fixed order: the stackup data model first, then the editor, then the technology
        /// component.
        /// </summary>
        private void PostProcessDataChanges(IStackupDocumentDataTransactionContext documentDataTransactionContext)
        {
            documentDataTransactionContext.StackupDataModel.PostProcessDataChanges(documentDataTransactionContext); // The stackup data model must be post-processed before everything else
            this.DocumentEditor.PostProcessDataChanges(documentDataTransactionContext);
            this.TechnologyComponent.PostProcessDataChanges(documentDataTransactionContext);
        }

        #endregion

        #region document feature set

        /// <summary>
        /// Reduces the negotiated feature set to exactly one stackup technology feature. With one
        /// present it is kept; with several, a feature that is not in the initial set wins,
        /// otherwise the one with IsDefault set and then the lowest Ordering. With none, all known
        /// features are searched by the same ordering. For example, if A is in the initial set and
        /// B was just added, B stays and A is removed. An exception is thrown only when no
        /// technology feature can be found at all.
        /// </summary>
        private void OnNegotiateFeatureSet(object sender, NegotiateFeatureSetEventArgs e)
        {
            // The sender is the feature set manager raising the negotiation, and the code requires
            // it to be an IFeatureSetManager.
            var featureSetManager = (IFeatureSetManager)sender;

            // there should be only one stackup feature in the document feature set, so allow option to determine the default
            var technologyFeatures = featureSetManager.GetActualFeatureSetComponents(e.CurrentFeatureSet).Values
              .Where(fc => fc.Components.OfType<IStackupTechnologyComponent>().Any()).ToList();

            FeatureComponents actualStackupTechnologyFeature = null;
            // A single technology feature needs no choice.
            if (technologyFeatures.Count == 1)
            {
                actualStackupTechnologyFeature = technologyFeatures.First();
            }
            else if (technologyFeatures.Count > 1)
            {
                // if there are multiple technology features and one was just added, use it as the active technology
                actualStackupTechnologyFeature = technologyFeatures.Where(fc => !e.InitialFeatureSet.ContainsKey(fc.FeatureDescriptor.Id)).FirstOrDefault();

                if (actualStackupTechnologyFeature == null)
                {
                    // otherwise use the default or first technology feature
                    actualStackupTechnologyFeature = technologyFeatures.OrderByDescending(fc => fc.FeatureDescriptor.IsDefault).ThenBy(fc => fc.FeatureDescriptor.Ordering).FirstOrDefault();
                    if (actualStackupTechnologyFeature == null)
                    {
                        throw new Exception("There is no stackup technology feature available");
                    }
                }
            }
            else if (technologyFeatures.Count == 0)
            {
                // if there are no technology features, just try to find one by using its logical availability
                actualStackupTechnologyFeature = featureSetManager.GetActualFeatureSetComponents(featureSetManager.Features.Values.Select(fs => fs.FeatureDescriptor)).Values
                  .Where(fc => fc.Components.OfType<IStackupTechnologyComponent>().Any())
                  .OrderByDescending(fc => fc.FeatureDescriptor.IsDefault)
                  .ThenBy(fc => fc.FeatureDescriptor.Ordering).FirstOrDefault();

                if (actualStackupTechnologyFeature == null)
                {
                    throw new Exception("There is no stackup technology feature available");
                }
            }

            // The chosen feature is added if it came from the full feature list and replaced if it
            // was already present.
            e.CurrentFeatureSet.AddOrReplace(actualStackupTechnologyFeature.FeatureDescriptor);

            // Every other technology feature is removed; in the zero-feature case the list is
            // empty and nothing is removed.
            foreach (var feature in technologyFeatures.Where(c => c != actualStackupTechnologyFeature))
            {
                e.CurrentFeatureSet.Remove(feature.FeatureDescriptor);
            }

            // give the technology component a chance to get notified of the feature set and evaluate additional features
            actualStackupTechnologyFeature.Components.OfType<IStackupTechnologyComponent>().First().NegotiateFeatureSet(e);
        }

        /// <summary>
        /// Runs inside a document editor scope opened with TransactionScopeOption.Required, before
        /// the manager applies the new active feature set.
        /// </summary>
        private void OnFeatureSetChanging(object sender, EventArgs e)
        {
            // use the current (not yet set) state of the document feature manager
            using (var transactionScope = this.DataSource.BeginDocumentEditorScope(null, TransactionScopeOption.Required))
            {
                // merge feature set with data context to hide any features that are not currently active
                var activeFeatureSet = this.FeatureSetManager.ActiveFeatureSet;
                // The message is sent before synchronizing, and both lists are copied with ToList,
                // so it carries the previous data-context feature set and the new active one.
                var dataContextFeatureSet = transactionScope.DocumentDataContext.FeatureSet;

                // Fire event
                this.Messenger?.Send(new FeaturesToggledMessage(
                  this,
                  this.DocumentId,
                  dataContextFeatureSet.ToList(),
                  activeFeatureSet.Values.ToList()));

                // Synchronize data context feature set with active feature set
                dataContextFeatureSet.SynchronizeWith(activeFeatureSet);

                // Completing the scope commits the synchronized feature set as part of the
                // document transaction.
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Takes the first IStackupTechnologyComponent among the components of the data context's
        /// feature set and compares it by reference with the current one. On a change it detaches
        /// from the old services provider, installs the new component and default materials,
        /// creates and subscribes a new provider, and disposes the old provider only after that. A
        /// null component leaves DocumentServices null and takes default materials from the
        /// container.
        /// </summary>
        private void PostProcessFeatureSetChanges(IStackupDocumentDataTransactionContext documentDataTransactionContext, out bool technologyComponentChanged)
        {
            // store active technology component feature for future reference
            technologyComponentChanged = false;
            var technologyComponent = this.FeatureSetManager.GetActualFeatureSetComponents(documentDataTransactionContext.DocumentDataContext.FeatureSet).Values
              .SelectMany(fc => fc.Components).OfType<IStackupTechnologyComponent>().FirstOrDefault();

            if (this.TechnologyComponent != technologyComponent)
            {
                // dispose old provider if any
                if (this.DocumentServices != null)
                {
                    this.DocumentServices.DocumentServicesChanged -= this.OnDocumentServicesProviderServicesChanged;
                }

                var oldProvider = this.DocumentServices;
                // DocumentServices is null while the new provider is created, so code reached
                // during CreateDocumentServicesProvider sees no provider rather than the old one.
                this.DocumentServices = null;

                this.TechnologyComponent = technologyComponent;
                technologyComponentChanged = true;

                this.DefaultMaterialLibrary = this.TechnologyComponent?.DefaultMaterials ?? this.DocumentContainer.Resolve<IEntityLibrary>("DefaultMaterialLibrary");

                // create new provider
                this.DocumentServices = this.TechnologyComponent?.CreateDocumentServicesProvider(this);

                // subscribe event to notify clients of service changes
                if (this.DocumentServices != null)
                {
                    this.DocumentServices.DocumentServicesChanged += this.OnDocumentServicesProviderServicesChanged;
                }

                // clean up old provider if any
                oldProvider?.Dispose();
            }
        }
        #endregion

        #region document read-only mode

        /// <summary>
        /// Passing false gives back edit mode, for example when a painter that switched the
        /// document to read-only mode lets it go.
        /// </summary>
        public void SetReadOnlyMode(bool isReadOnly = true)
        {
            // Only the flag changes; no event is raised and the editor is not notified here.
            this.IsReadOnly = isReadOnly;
        }

        #endregion

        #region technology component

        /// <summary>
        /// Occurs after active technology component has changed.
        /// </summary>
        public event EventHandler TechnologyComponentChanged;

        private void OnTechnologyComponentChanged()
        {
            this.TechnologyComponentChanged?.Invoke(this, EventArgs.Empty);
            // The message is only sent when a messenger was resolved from the container.
            this.Messenger?.Send(new StackupTechnologyChangedMessage(this, this.DocumentId));
        }

        #endregion

        #region document service provider

        /// <summary>
        /// A change inside the active services provider is reported as a document-level
        /// DocumentServicesChanged.
        /// </summary>
        private void OnDocumentServicesProviderServicesChanged(object sender, EventArgs e)
        {
            this.OnDocumentServicesChanged();
        }

        /// <summary>
        /// Occurs after active document services change.
        /// </summary>
        public event EventHandler DocumentServicesChanged;

        private void OnDocumentServicesChanged()
        {
            this.DocumentServicesChanged?.Invoke(this, EventArgs.Empty);
            this.Messenger?.Send(new DocumentServicesChangedMessage(this, this.DocumentId));
        }

        #endregion

        #region event handlers

        private void DocumentDataProvider_DocumentFileNameChangedEvent(object sender, EventArgs e)
        {
            // The value is re-read from the provider rather than taken from the sender, and the
            // setter raises the document's own event only when it differs.
            this.DocumentFileName = this.DocumentDataProvider.DocumentFileName;
        }

        private void DocumentDataProvider_DocumentNameChangedEvent(object sender, EventArgs e)
        {
            this.DocumentName = this.DocumentDataProvider.DocumentName;
        }

        /// <summary>
        /// The factory is also handed to the data provider so both use the same one; passing null
        /// makes InteractiveProcessFactory fall back to the internal factory.
        /// </summary>
        private void SetExternalInteractiveProcessFactory(IInteractiveProcessFactory interactiveProcessFactory)
        {
            this.ExternalInteractiveProcessFactory = interactiveProcessFactory;

            if (this.DocumentDataProvider != null)
            {
                this.DocumentDataProvider.InteractiveProcessFactory = interactiveProcessFactory;
            }
        }

        #endregion

        #region document setup

        /// <summary>
        /// Sets up a new document from a document template.
        /// </summary>
        private void SetupDefaultDocument()
        {
            // The loading scope wraps the whole template load, so when the inner transaction
            // completes IsLoadingNewDocumentData is true and AfterCompleteDocumentChanges rebuilds
            // the layer schema and imports.
            using (this.LoadingNewDocumentDataScopeManager.NewScope())
            {
                this.DocumentId = Guid.NewGuid();

                // RequiresNew gives the template load its own transaction with a fresh document
                // id, revision id and UTC revision date.
                using (var transactionScope = this.DataSource.BeginDocumentEditorScope(null, TransactionScopeOption.RequiresNew))
                {
                    transactionScope.DocumentDataContext.RevisionId = Guid.NewGuid();
                    transactionScope.DocumentDataContext.RevisionDate = DateTime.UtcNow;

                    // The template is a resource of the executing assembly, addressed through a
                    // pack resource URI.
                    var defaultDocumentTemplateUri = ResourceUriHelper.CreateAltPackResourceUri(
              Assembly.GetExecutingAssembly(),
              "Melnotro.LayerStackManager.Templates.DefaultDocumentTemplate.lsx");

                    this.DocumentEditor.LoadDocumentTemplate(defaultDocumentTemplateUri, isNewDocument: true);
                    transactionScope.Complete();
                }
            }
        }

        /// <summary>
        /// Sets up a document from provided data set.
        /// </summary>
        private void SetupDocument()
        {
            // Without document data the provider-backed document falls back to an empty document
            // with default features.
            if (this.DocumentDataProvider.DocumentData == null)
            {
                this.SetupEmptyDocument();
                return;
            }

            // Ids are copied from the loaded data; the vault strings are taken as they are,
            // including null.
            this.DocumentId = this.DocumentDataProvider.DocumentData.DocumentId;
            this.VaultGuid = this.DocumentDataProvider.DocumentData.VaultGuid;
            this.VaultItemGuid = this.DocumentDataProvider.DocumentData.VaultItemGuid;
            this.VaultRevisionGuid = this.DocumentDataProvider.DocumentData.VaultRevisionGuid;

            // Data without a document id gets a new one, so ISourceDefinition.Uri is never built
            // from an empty id here.
            if (this.DocumentId.Equals(Guid.Empty))
            {
                this.DocumentId = Guid.NewGuid();
            }

            // Loaded as a new document with UserEdit as the update source.
            this.DocumentEditor.LoadDocumentData(this.DocumentDataProvider.DocumentData, isNewDocument: true, updateDocumentSource: UpdateDocumentSource.UserEdit);
        }

        /// <summary>
        /// Builds a document with no data: a new id and, in its own transaction, the default
        /// feature set plus a new revision id and UTC date, all inside a loading scope like the
        /// template path.
        /// </summary>
        private void SetupEmptyDocument()
        {
            using (this.LoadingNewDocumentDataScopeManager.NewScope())
            {
                this.DocumentId = Guid.NewGuid();

                using (var transactionScope = this.DataSource.BeginDocumentEditorScope(null, TransactionScopeOption.RequiresNew))
                {
                    this.FeatureSetManager.RestoreDefaultFeatureSet();
                    transactionScope.DocumentDataContext.RevisionId = Guid.NewGuid();
                    transactionScope.DocumentDataContext.RevisionDate = DateTime.UtcNow;
                    transactionScope.Complete();
                }
            }
        }

        #endregion

        #region layer schema management

        /// <summary>
        /// Commits pending schema changes back to the sources as soon as HasChanges turns true.
        /// Notifications during a rebuild are ignored, and the commit flag is cleared in finally
        /// even if committing throws.
        /// </summary>
        private void LayerSchemaDataSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.rebuildingLayerSchema)
            {
                return;
            }

            if (e.PropertyName == nameof(this.LayerSchemaDataSource.HasChanges))
            {
                if (this.LayerSchemaDataSource.HasChanges)
                {
                    try
                    {
                        this.commitingLayerSchemaChanges = true;
                        this.LayerSchemaDataSource.CommitChangesToSources();
                    }
                    finally
                    {
                        this.commitingLayerSchemaChanges = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the layer schema for this document.
        /// </summary>
        public void RebuildLayerSchema()
        {
            // A rebuild requested while changes are being committed is dropped instead of
            // replacing the sources mid-commit.
            if (this.commitingLayerSchemaChanges)
            {
                return;
            }

            try
            {
                this.rebuildingLayerSchema = true;

                // Technology sources come first and the document itself is always last; with no
                // technology component or schema provider the document is the only source.
                var dataSources = new List<ISourceDefinition>();
                var technologyLayerSchemaSources = this.TechnologyComponent?.LayerSchemaProvider?.GetLayerSchemaSources();
                if (technologyLayerSchemaSources != null)
                {
                    dataSources.AddRange(technologyLayerSchemaSources);
                }

                // This one must be the last one and contain changes to the document layer schema only since
                // the layer schema is committed to all data sources and must not include other entities
                dataSources.Add(this);

                // Setting sources, adding material properties and resetting changes all happen in
                // a SuppressUndoTransactionScope that is completed at the end.
                using (var suppressUndoScope = new SuppressUndoTransactionScope())
                {
                    this.LayerSchemaDataSource.SetSources(dataSources);
                    // The resolved material library wins; otherwise the technology or container
                    // default library is used.
                    if (this.MaterialLibrary != null)
                    {
                        this.ExtendLayerSchemaWithMaterialProperties(this.MaterialLibrary.Library);
                    }
                    else
                    {
                        this.ExtendLayerSchemaWithMaterialProperties(this.DefaultMaterialLibrary);
                    }

                    // Resetting after the material properties are added leaves the rebuilt schema
                    // with no pending changes, and the handler ignores this because
                    // rebuildingLayerSchema is still true.
                    this.LayerSchemaDataSource.ResetChanges();

                    suppressUndoScope.Complete();
                }
            }
            finally
            {
                // Cleared in finally so a failed rebuild does not leave schema notifications
                // ignored.
                this.rebuildingLayerSchema = false;
            }
        }

        /// <summary>
        /// Rebuilds the document layer types from the current layer type schema. This method can be
        /// used after the layer type schema changes. In such a case, this method should be invoked to
        /// re-link the document layer types with the new layer type schema.
        /// </summary>
        public void RebuildLayerTypes()
        {
            // Every Layer in both stacks and stack templates gets its Type looked up again by
            // TypeId from the current schema; entries of other types in Layers are skipped.
            foreach (var stack in this.Stackup.Stacks)
            {
                foreach (Layer layer in stack.Layers.OfType<Layer>())
                {
                    layer.Type = this.LayerSchemaDataSource.GetTypeMetadata(layer.TypeId);
                }
            }

            foreach (var stack in this.Stackup.StackTemplates)
            {
                foreach (Layer layer in stack.Layers.OfType<Layer>())
                {
                    layer.Type = this.LayerSchemaDataSource.GetTypeMetadata(layer.TypeId);
                }
            }
        }

        /// <summary>
        /// For each layer type extension the layer type's material reference property gives a
        /// material type id. The properties of that type and its derived types are merged by name,
        /// with the first occurrence kept. A property already in MaterialPropertyMaps or already a
        /// default property of the layer type is skipped. Each other one is mapped, marked optional
        /// and added to the layer type under its source. For example, if the layer type already
        /// shows a property displayed as "Thickness" and the material adds a differently named one
        /// with the same display name, it is added as "Material Thickness".
        /// </summary>
        private void ExtendLayerSchemaWithMaterialProperties(IEntityLibrary materialLibrary)
        {
            var extensionProvider = this.TechnologyComponent?.LayerSchemaExtensionProvider;
            if (extensionProvider == null)
            {
                // Without a technology component or extension provider no material properties are
                // added.
                return;
            }

            foreach (var layerTypeExtension in extensionProvider.GetAllLayerTypeExtensions()) 
            {
                var layerType = this.LayerSchemaDataSource.GetTypeMetadata(layerTypeExtension.LayerTypeId);
                // Extensions naming a layer type unknown to the schema are skipped.
                if (layerType == null)
                {
                    continue;
                }

                var materialRefProperty = (IPropertyDefinition)layerType.DefaultProperties.GetOrDefault(layerTypeExtension.MaterialRefPropertyName);
                var materialTypeId = materialRefProperty?.ExtensibleTypeId;
                // A layer type without the named material reference property, or whose property
                // has no extensible type id, gets no material properties.
                if (materialTypeId == null) 
                {
                    continue;
                }

                var materialTypes = new List<ITypeMetadata>();
                // If the material library does not know the type, the list stays empty and nothing
                // is added for this layer type.
                var materialType = materialLibrary.GetTypeMetadata((Guid)materialTypeId);
                if (materialType != null)
                {
                    materialTypes.Add(materialType);
                    materialTypes.AddRange(materialLibrary.GetDerivedTypes((Guid)materialTypeId));
                }

                // First filter material properties that are already mapped
                foreach (var materialProperty in materialTypes.SelectMany(t => t.DefaultProperties).GroupBy(p => p.Id.Name).Select(pg => pg.First()).ToList())
                {
                    // Properties already mapped by the extension are not added a second time.
                    if (layerTypeExtension.MaterialPropertyMaps.GetOrDefault(materialProperty.Id.Name) != null)
                    {
                        continue;
                    }

                    var importedPropertyDefinition = this.MaterialSchemaMapper.Map<PropertyDefinition>(materialProperty);

                    // Existence is checked by the mapped property name; the display name check
                    // below only renames and never skips.
                    var existingProperty = layerType.DefaultProperties.ContainsKey(importedPropertyDefinition.PropertyName);
                    if (!existingProperty)
                    {
                        if (layerType.Properties.Any(p => string.Equals(((IPropertyDefinition)p).ActualDisplayName, importedPropertyDefinition.ActualDisplayName)))
                        {
                            // Prefixing the display name keeps two layer properties from showing
                            // the same label.
                            importedPropertyDefinition.DisplayName = (LString)"Material " + importedPropertyDefinition.DisplayName;
                        }

                        importedPropertyDefinition.IsOptional = true;
                        this.LayerSchemaDataSource.AddTypeProperty(((ITypeDefinition)layerType).Id, importedPropertyDefinition, layerType.Source);
                    }
                }
            }
        }
        #endregion

        #region IStackupDocument

        ILayerStackManager IStackupDocument.LayerStackManager => this.LsmComponent;

        IStackupDocumentDataProvider IStackupDocument.DocumentDataProvider => this.DocumentDataProvider;

        ITypeMetadataProvider IStackupDocument.LayerSchema => this.LayerSchemaDataSource;

        IStackup IStackupDocument.Stackup => this.DataSource.Stackup;

        IStackupInfoService IStackupDocument.StackupInfoService => this.DocumentServices?.StackupInfoService;

        IStackupDocumentEditor IStackupDocument.DocumentEditor => this.DocumentEditor;

        bool IStackupDocument.IsReadOnly => this.DocumentEditor.IsReadOnly;

        bool IStackupDocument.HasChanges => this.HasChanges;
        #endregion

        #region IStackupDocumentData

        /// <summary>
        /// Each member casts the data source to the interface so its explicit implementation is
        /// reached.
        /// </summary>
        Version IStackupDocumentData.Version => ((IStackupDocumentData)this.DataSource).Version;

        Guid IStackupDocumentData.DocumentId => ((IStackupDocumentData)this.DataSource).DocumentId;

        Guid IStackupDocumentData.RevisionId => ((IStackupDocumentData)this.DataSource).RevisionId;

        DateTime IStackupDocumentData.RevisionDate => ((IStackupDocumentData)this.DataSource).RevisionDate;

        IEnumerable<IFeatureDescriptor> IStackupDocumentData.FeatureSet => ((IStackupDocumentData)this.DataSource).FeatureSet;

        IEnumerable<ITypeExtensionMetadata> IStackupDocumentData.LayerTypeExtensions => ((IStackupDocumentData)this.DataSource).LayerTypeExtensions;

        IStackupData IStackupDocumentData.Stackup => this.DataSource.Stackup;

        #endregion

        #region IStackupDocumentInternal

        /// <summary>
        /// Exposes the document's child container to internal callers.
        /// </summary>
        IDIContainer IStackupDocumentInternal.GetDocumentContainer()
        {
            return this.DocumentContainer;
        }

        IFeatureSetManager IStackupDocumentInternal.FeatureSetManager => this.FeatureSetManager;

        /// <summary>
        /// Components are resolved for the feature set stored in the document data, not for the
        /// manager's active set.
        /// </summary>
        IReadOnlyDictionary<Guid, FeatureComponents> IStackupDocumentInternal.GetActualFeatureSetComponents()
        {
            return this.FeatureSetManager.GetActualFeatureSetComponents(((IStackupDocumentData)this.DataSource).FeatureSet);
        }

        IMaterialLibrary IStackupDocumentInternal.MaterialLibrary => this.MaterialLibrary;

        IImpedanceCalculatorComponent IStackupDocumentInternal.ImpedanceCalculatorComponent => this.ImpedanceCalculatorComponent;

        IStackupTechnologyComponent IStackupDocumentInternal.TechnologyComponent => this.TechnologyComponent;

        IEntityLibrary IStackupDocumentInternal.DefaultMaterialLibrary => this.DefaultMaterialLibrary;

        IStackupDocumentServicesProvider IStackupDocumentInternal.DocumentServices => this.DocumentServices;

        IStackupDocumentEditorInternal IStackupDocumentInternal.DocumentEditor => this.DocumentEditor;

        /// <summary>
        /// Editor scopes are opened on the data source.
        /// </summary>
        IEditorScope IStackupDocumentInternal.BeginEditorScope(object context)
        {
            return this.DataSource.BeginEditorScope(context);
        }

        bool IStackupDocumentInternal.IsLoadingNewDocumentData => this.IsLoadingNewDocumentData;

        IMapper IStackupDocumentInternal.ApiToModelMapper => this.DataSource.ApiToModelMapper;

        void IStackupDocumentInternal.SetExternalInteractiveProcessFactory(IInteractiveProcessFactory interactiveProcessFactory)
        {
            this.SetExternalInteractiveProcessFactory(interactiveProcessFactory);
        }

        IInteractiveProcessFactory IStackupDocumentInternal.InteractiveProcessFactory => this.InteractiveProcessFactory;

        #endregion

        #region ISourceDefinition

        /// <summary>
        /// The document registers itself as the last layer schema source under a fixed name.
        /// </summary>
        string ISourceDefinition.Name => "StackupDocumentLayerSchema";

        /// <summary>
        /// "N" formats the id as 32 hex digits without hyphens, so the URI changes whenever
        /// DocumentId changes.
        /// </summary>
        Uri ISourceDefinition.Uri => new Uri("stackup://" + this.DocumentId.ToString("N"));

        /// <summary>
        /// Not read-only, so schema commits can write document-level changes into this source.
        /// </summary>
        bool ISourceDefinition.IsReadOnly => false;

        #endregion

        #region IServiceClient

        /// <summary>
        /// Activate and Deactivate do nothing and IsActive is always true, so the client never
        /// switches off.
        /// </summary>
        IExtensibleLibraryService IServiceClient.Service => this.LayerTypeExtensionService;

        void IServiceClient.Activate()
        {
        }

        void IServiceClient.Deactivate()
        {
        }

        bool IServiceClient.IsActive => true;

        #endregion

        #region ILinkedObjectsProvider

        /// <summary>
        /// Linked objects come from the technology component only when it implements this
        /// interface; otherwise null is returned.
        /// </summary>
        IReadOnlyDictionary<string, object> ILinkedObjectsProvider.GetLinkedObjectsForType(Guid typeId)
        {
            return (this.TechnologyComponent as ILinkedObjectsProvider)?.GetLinkedObjectsForType(typeId);
        }

        IReadOnlyDictionary<string, object> ILinkedObjectsProvider.GetLinkedObjectsForProperty(PropertyId propertyId)
        {
            return (this.TechnologyComponent as ILinkedObjectsProvider)?.GetLinkedObjectsForProperty(propertyId);
        }

        #endregion

        #region integration specific

        /// <summary>
        /// Set from the loaded document data in SetupDocument; template and empty documents leave
        /// these null unless a caller sets them.
        /// </summary>
        public string VaultGuid { get; set; }

        public string VaultItemGuid { get; set; }

        public string VaultRevisionGuid { get; set; }
        #endregion
    }
}
