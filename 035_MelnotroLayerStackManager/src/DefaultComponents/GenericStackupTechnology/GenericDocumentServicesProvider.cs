using Melnotro.Infrastructure.Composition;
using ImplementationNames = Melnotro.LayerStackManager.DefaultComponents.GenericStackupTechnology.NamedImplementations;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.DefaultComponents.GenericStackupTechnology
{
	/// <summary>
	/// Created per document by the technology component through a constructor override; it owns a
	/// child container holding that document's services.
	/// </summary>
	internal class GenericDocumentServicesProvider : DocumentServicesProviderBase<GenericStackupTechnologyComponent>
	{
		/// <summary>
		/// Creates a new provider instance.
		/// </summary>
		/// <param name="technologyComponent">A technology component instance which owns this document services provider instance.</param>
		/// <param name="document">Services are provided for this document instance.</param>
		public GenericDocumentServicesProvider(GenericStackupTechnologyComponent technologyComponent,
											   IStackupDocumentInternal document) :
			base(technologyComponent, document)
		{
			// Runs after the base constructor, so the container exists before the services are
			// resolved from it.
			Initialize();
		}

		#region Overrides

		/// <summary>
		/// Setup the container instance used by this component.
		/// </summary>
		protected override void SetupContainer()
		{
			// Base registrations come first so the ones below are added on top of them.
			base.SetupContainer();

			Container.Configure(config =>
			                    {
			                    	// Singleton within this provider's container, so one importer
			                    	// serves one document, not the whole application.
			                    	config.RegisterType<IStackupImporter, DefaultStackupImporter>(LifetimePolicy.Singleton);
			                    	config.RegisterType<IStackupInfoService, DefaultStackupInfoService>(LifetimePolicy.Singleton);
			                    });
		}

		/// <summary>
		/// Initializes this object instance.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			// Resolved eagerly so that a missing registration fails while the provider is being
			// built rather than at first use.
			this.stackupImporter = Container.Resolve<IStackupImporter>();
			this.stackupInfoService = Container.Resolve<IStackupInfoService>();
		}

		/// <summary>
		/// Gets the <see cref="IStackupImporter"/> service.
		/// </summary>
		protected override IStackupImporter StackupImporter
		{
			get { return this.stackupImporter; }
		}

		/// <summary>
		/// Gets the <see cref="IStackupInfoService"/> service.
		/// </summary>
		protected override IStackupInfoService StackupInfoService
		{
			get { return this.stackupInfoService; }
		}

		#endregion

		#region Data

		/// <summary>
		/// Set only in Initialize; null if a base constructor reads the properties before
		/// Initialize runs.
		/// </summary>
		private IStackupImporter stackupImporter;
		private IStackupInfoService stackupInfoService;

		#endregion
	}
}
