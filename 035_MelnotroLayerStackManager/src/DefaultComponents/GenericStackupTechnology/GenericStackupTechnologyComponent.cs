using System.Collections.Generic;

using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.TechnologyComponent;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

using ImplementationNames = Melnotro.LayerStackManager.DefaultComponents.GenericStackupTechnology.NamedImplementations;

namespace Melnotro.LayerStackManager.DefaultComponents.GenericStackupTechnology
{
	/// <summary>
	/// LayerStackManager Generic stackup technology component implementation.
	/// </summary>
	public class GenericStackupTechnologyComponent : StackupTechnologyComponentBase<Parts.IStackupTechnologyComponent>
	{
		#region Constructors and disposables

		/// <summary>
		/// Creates a new component instance.
		/// </summary>
		/// <param name="owner">The component's owner(a component that loads this component).</param>
		/// <param name="parentContainer">A <see cref="IDIContainer"/> used as a parent container for this
		/// component's container.</param>
		/// <param name="dependencies">The component's container dependencies.</param>
		public GenericStackupTechnologyComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies) :
			base(owner, parentContainer, dependencies)
		{
			// Called from the constructor, so any field an override relies on is unset at this
			// point; overrides must not depend on state assigned after base construction.
			InitializeComponent();
		}

		#endregion

		#region Overrides for properties and services appropriate for this stackup technology"

		/// <summary>
		/// Initializes the component.
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			this.layerSchemaProvider = ComponentContainer.Resolve<ILayerSchemaProvider>(
			                     ImplementationNames.GenericLayerSchemaProvider);
			this.layerSchemaExtensionProvider = ComponentContainer.Resolve<ILayerSchemaExtensionProvider>(
												 ImplementationNames.GenericLayerSchemaExtensionProvider);
												 LinkedObjectsProvider = new LayerTypeLinkedObjectsProvider(LayerSchemaExtensionProvider);
		}

		/// <summary>
		/// Set up the containers.
		/// </summary>
		protected override void SetupComponentContainer()
		{
			// Base registrations run first, so the named registrations below are added on top of
			// whatever the base put into the container.
			base.SetupComponentContainer();

			// The layer schema providers are registered under names so that they sit beside any
			// unnamed or parent registrations of the same interface without replacing them.
			ComponentContainer.Configure(config =>
			                             {
			                             	config.RegisterType<ILayerSchemaProvider, DefaultLayerSchemaProvider>(ImplementationNames.GenericLayerSchemaProvider, LifetimePolicy.Singleton);
			                             	config.RegisterType<ILayerSchemaExtensionProvider, DefaultLayerSchemaExtensionProvider>(ImplementationNames.GenericLayerSchemaExtensionProvider, LifetimePolicy.Singleton);

			                             	// Transient, because each document needs its own
			                             	// provider built around that document; a singleton
			                             	// would tie every document to the first one.
			                             	config.RegisterType<IStackupDocumentServicesProvider, GenericDocumentServicesProvider>(LifetimePolicy.Transient);
			                             });
		}

		/// <summary>
		/// Creates a document services provider for this technology component.
		/// </summary>
		protected override IStackupDocumentServicesProvider CreateDocumentServicesProvider(IStackupDocument document)
		{
			// The parameter name "document" must match the constructor parameter of
			// GenericDocumentServicesProvider, or the override does not apply.
			return ComponentContainer.Resolve<IStackupDocumentServicesProvider>(new CtorParameterOverride("document", document));
		}

		/// <summary>
		/// Gets the component's <see cref="ILayerSchemaProvider"/> instance.
		/// </summary>
		protected override ILayerSchemaProvider LayerSchemaProvider
		{
			// Null until InitializeComponent has resolved it; reads made during base construction
			// see no provider.
			get { return this.layerSchemaProvider; }
		}

		/// <summary>
		/// Gets the component's layer schema extension provider instance.
		/// </summary>
		protected override ILayerSchemaExtensionProvider LayerSchemaExtensionProvider
		{
			get { return this.layerSchemaExtensionProvider; }
		}

		#endregion

		#region Data

		/// <summary>
		/// Assigned once in InitializeComponent from singleton registrations, so every document of
		/// this component shares these instances.
		/// </summary>
		private ILayerSchemaProvider layerSchemaProvider;
		private ILayerSchemaExtensionProvider layerSchemaExtensionProvider;

		#endregion
	}
}
