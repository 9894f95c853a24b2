using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity;
using static Melnotro.LayerStackManager.Components.ComponentReferences;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.DataModel.Documents;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.Document;
using Melnotro.LayerStackManager.Implementation.DocumentExporters;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Services;
using ComponentConfig = Melnotro.LayerStackManager.Component.Configuration.Config;
using static Melnotro.ImpedanceCalculator.Components.ComponentReferences;

namespace Melnotro.LayerStackManager.Component
{
	/// <summary>
	/// Defines named implementations used in the component,
	/// where have multiple, so that a client can explicitly use not the default
	/// implementation.
	/// </summary>
	/// <remarks>
	/// Used if we have multiple implementations of an interface in the same container instance,
	/// and for some reason we need not the default(last registered one) implementation to be resolved.
	/// Such names may appear in CtorArgumentOverride arguments that are used when the particular type
	/// is resolved from the container.
	/// </remarks>
	public class NamedImplementations
	{
		/// <summary>
		/// Registration names for the several implementations of one interface held in this
		/// component's container; they must match the strings passed in Config.
		/// </summary>
		public const string DefaultFeaturesProvider = "DefaultFeaturesProvider";
		public const string DefaultStackupTemplateProvider = "DefaultStackupTemplateProvider";
		public const string DefaultLayerSchemaProvider = "DefaultLayerSchemaProvider";
		public const string DefaultLayerSchemaExtensionProvider = "DefaultLayerSchemaExtensionProvider";
		public const string DefaultLayerSchema = "DefaultLayerSchema";
		public const string DefaultMaterialLibrary = "DefaultMaterialLibrary";
	}

	/// <summary>
	/// LayerStackManager component implementation.
	/// </summary>
	public partial class LayerStackManagerComponent : ComponentBase<ILayerStackManagerComponent>, ILayerStackManagerComponent
	{
		#region Constructors and disposables

		/// <summary>
		///  Creates a new instance of the component.
		/// </summary>
		/// <param name="owner">The owner of this instance. All components created standalone will have <see langword="null"/> as their owner.</param>
		/// <param name="parentContainer">Parent's <see cref="IDIContainer"/> to use as a parent when creating <see cref="ComponentContainer"/>.</param>
		/// <param name="dependencies">A collection of other components that this component depends upon.</param>
		public LayerStackManagerComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
			: base(owner, parentContainer, dependencies)
		{
			// Called from the constructor; overrides run before derived fields are set, so they
			// must not depend on them.
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Initializes this component.
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			ComponentLoader = ComponentContainer.Resolve<IComponentLoader>();

			// The default layer schema holds the schemas of the default layer schema provider.
			(ComponentContainer.Resolve<ITypeMetadataProvider>(NamedImplementations.DefaultLayerSchema) as IExtensibleLibraryDataSource)?.SetSources(
				ComponentContainer.Resolve<LayerSchema.ILayerSchemaProvider>(NamedImplementations.DefaultLayerSchemaProvider).GetLayerSchemaSources());

			DefaultFeaturesProvider.AddFeatures(FeatureDescriptors.AllDescriptors);
		}

		/// <summary>
		/// Gets a default container instance used for creating a standalone component.
		/// </summary>
		protected override IDIContainer CreateStandaloneContainer()
		{
			// Used only when no parent container is supplied; it registers a standalone hosting
			// provider.
			return ComponentConfig.CreateComponentContainer();
		}

		/// <summary>
		/// Setup this component's container.
		/// </summary>
		protected override void SetupComponentContainer()
		{
			// Registers ComponentLoader as an instance, so ComponentLoader has to be available on
			// the component when this runs.
			ComponentConfig.SetupComponentContainer(this, ComponentContainer);
		}

		/// <summary>
		/// Gets a component specific DI container. This container must only be used
		/// for Unity-specifc components that may need to work with Unity at the lower level.
		/// </summary>
		internal IDIContainer ComponentContainer
		{
			// Re-exposed as internal so Unity-specific code in this assembly can reach the
			// container; the explicit interface member below exposes it to clients.
			get { return base.ComponentContainer; }
		}

		/// <summary>
		/// Gets the <see cref="IComponentLoader"/> instance.
		/// </summary>
		internal IComponentLoader ComponentLoader { get; private set; }
		#region Stackup document factory methods

		/// <summary>
		/// The integration services provider supplies document data and host services; the caller
		/// keeps ownership of it.
		/// </summary>
		public IStackupDocument CreateStackupDocument(IStackupIntegrationServicesProvider integrationServicesProvider)
		{
			return new StackupDocument(this, integrationServicesProvider);
		}

		public IStackupDocument CreateStackupDocument(IStackupDocumentDataProvider documentDataProvider)
		{
			// Wraps a bare data provider in the default integration services so both overloads
			// produce the same kind of document.
			return new StackupDocument(this, new DefaultStackupIntegrationServicesProvider(documentDataProvider));
		}

		#endregion

		#region Stackup templates

		public IEnumerable<IStackupTemplate> GetStackupTemplates()
		{
			// Passing false to ResolveAll is taken from the call as shown; templates from the
			// container come first, then those from technology components that have a template
			// provider.
			return ComponentContainer.ResolveAll<IStackupTemplateProvider>(false)
				.Concat(
					GetStackupTechnologyComponents()
						.Select(c => c.StackupTemplateProvider)
						.Where(provider => provider != null)
				).SelectMany(
					provider => provider.GetStackupTemplates()
				);
		}

		#endregion

        /// <summary>
        /// Resolves the unnamed serializer registration, which is registered without a lifetime
        /// policy in Config.
        /// </summary>
        public IStackupDocumentDataSerializer GetDocumentDataSerializer()
        {
            return ComponentContainer.Resolve<IStackupDocumentDataSerializer>();
        }

        /// <summary>
		/// Gets the default layer schema.
		/// </summary>
        public ITypeMetadataProvider GetDefaultLayerSchema()
        {
            // Resolves by name; the same data source type is also registered as the material
            // library.
            return ComponentContainer.Resolve<ITypeMetadataProvider>(NamedImplementations.DefaultLayerSchema);
        }

		#region Document file persistence

		/// <summary>
		/// Creates a file document data provider for a specified parameters.
		/// </summary>
		/// <param name="isReadOnly">Indicates if the underlying file is read-only.</param>
		/// <param name="createNewDocument">Indicates whether the provider is used with
		/// a new (yet unsaved) document.</param>
		/// <param name="filePath">A file path.</param>
		/// <param name="defaultDirectory">A default directory to open in the file open/save file dialogs.</param>
		/// <returns>A file document data provider instance.</returns>
        public IFileStackupDocumentDataProvider CreateStackupDocumentDataFileProvider(bool isReadOnly, bool createNewDocument, string filePath, string defaultDirectory = null)
        {
            // Resolve the default interactive process factory to create a new IFileStackupDocumentDataProvider.
            // Client code can use custom implementation of IInteractiveProcessFactory if required.
            IInteractiveProcessFactory interactiveProcessFactory = ComponentContainer.Resolve<IInteractiveProcessFactory>();

            // Uses the container's interactive process factory; the other overload lets a caller
            // pass a custom one.
            return CreateStackupDocumentDataFileProvider(interactiveProcessFactory, isReadOnly, createNewDocument, filePath, defaultDirectory);
        }

		/// <summary>
		/// Creates a new <see cref="IFileStackupDocumentDataProvider"/> instance.
		/// </summary>
		/// <param name="interactiveProcessFactory">An interactive process factory used
		/// for interactions with the native part of the host app(e.g., file-related dialogs, etc).</param>
		/// <param name="isReadOnly">Indicates if the underlying file is read-only.</param>
		/// <param name="createNewDocument">Indicates whether the provider is used with
		/// a new (yet unsaved) document.</param>
		/// <param name="filePath">A file path.</param>
		/// <param name="defaultDirectory">A default directory to open in the file open/save file dialogs.</param>
		/// <returns>A file document data provider instance.</returns>
        public IFileStackupDocumentDataProvider CreateStackupDocumentDataFileProvider(IInteractiveProcessFactory interactiveProcessFactory, bool isReadOnly, bool createNewDocument, string filePath, string defaultDirectory = null)
        {
            // Resolve the serializer instance to use in the file provider.
            Services.IStackupDocumentDataSerializer serializer = this.GetDocumentDataSerializer();

			// A fresh serializer is resolved for each provider, so providers share no serializer
			// state.
			return new FileStackupDocumentDataProvider(serializer,
													   interactiveProcessFactory,
													   isReadOnly,
													   createNewDocument,
													   filePath,
													   defaultDirectory);
		}

		/// <summary>
		/// Creates a new <see cref="IStackupDocument"/> instance.
		/// </summary>
		/// <returns>A new <see cref="IStackupDocument"/> instance.</returns>
		public IStackupDocument CreateNewStackupDocument()
		{
			// No path with createNewDocument true gives a new unsaved document; the path is chosen
			// on the first save.
			IStackupDocumentDataProvider fileDataProvider = CreateStackupDocumentDataFileProvider(false, true, null);

			return new StackupDocument(this, fileDataProvider);
		}

		/// <summary>
		/// Creates a new <see cref="IStackupDocument"/> instance.
		/// </summary>
		/// <param name="filePath">A path to a serialized stackup file to open.</param>
		/// <returns>A new <see cref="IStackupDocument"/> instance.</returns>
		public IStackupDocument CreateNewStackupDocument(string filePath)
		{
			// The path is passed while the document is still marked new, so the file is not read
			// as existing content.
			IStackupDocumentDataProvider fileDataProvider = CreateStackupDocumentDataFileProvider(false, true, filePath);

			return new StackupDocument(this, fileDataProvider);
		}

		/// <summary>
		/// Creates a new <see cref="IStackupDocument"/> instance.
		/// </summary>
		/// <param name="filePath">A path to a serialized stackup file to open.</param>
		/// <param name="isReadOnly">Indicates whether the document is read-only.</param>
		/// <returns>A new <see cref="IStackupDocument"/> instance.</returns>
		public IStackupDocument OpenStackupDocument(string filePath, bool isReadOnly)
		{
			// createNewDocument false means the existing file at filePath is opened.
			IStackupDocumentDataProvider fileDataProvider = CreateStackupDocumentDataFileProvider(isReadOnly, false, filePath);

			return new StackupDocument(this, fileDataProvider);
		}

		#endregion

		#region Document export

		public void ExportDocument(IStackupDocument document, string outputPath, DocumentExportFormat format, DimPreferences dimPreferences = null)
		{
			DocumentExporterBase exporter = null;

			// Each supported format needs its own case here; any value without a case throws
			// before anything is written.
			switch (format)
			{
				case DocumentExportFormat.Csv:
					exporter = new CsvDocumentExporter(document, outputPath, dimPreferences);
					break;
				case DocumentExportFormat.Simbeor:
					exporter = new SimbeorDocumentExporter(document, outputPath, dimPreferences);
					break;
				default:
					throw new Exception(String.Format("Unknown document export format: {0}", format));
			}

			// exporter is never null here because the default case throws.
			exporter.Export();
		}

		#endregion

		#region Explicitly implemented interfaces

		IDIContainer ILayerStackManagerComponent.ComponentContainer
		{
			get { return ComponentContainer; }
		}

		public IEnumerable<IStackupTechnologyComponent> GetStackupTechnologyComponents()
		{
			// Returns whatever the loader has loaded; an empty sequence means no technology
			// components are available yet.
			return ComponentLoader.GetAllComponents<IStackupTechnologyComponent>();
		}

		#endregion
	}
}
