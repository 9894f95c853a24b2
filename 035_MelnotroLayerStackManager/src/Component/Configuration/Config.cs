using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.DefaultComponents.GenericStackupTechnology;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.TechnologyComponent;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Serialization;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Services.Events;

using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Settings;

namespace Melnotro.LayerStackManager.Component.Configuration
{
	/// <summary>
	/// The service composition container configurator.
	/// </summary>
	internal static class Config
	{
		/// <summary>
		/// Service component identifier.
		/// </summary>
		public const string ComponentId = "LayerStackManager";

		/// <summary>
		/// Only a hosting provider is registered here; the component's own registrations are added
		/// later by SetupComponentContainer.
		/// </summary>
		public static IDIContainer CreateComponentContainer()
		{
			var container = new UnityContainerAdapter();

			var standaloneHostingProvider = new StandaloneHostingProvider();
			// Registered as an instance, so the container returns this hosting provider for
			// IComponentHostingProvider.
			container.Configure(
				config => { config.RegisterInstance<IComponentHostingProvider>(standaloneHostingProvider, LifetimePolicy.Singleton); });
			return container;
		}

		public static void SetupComponentContainer(IComponent component, IDIContainer container)
		{
			// Every registration here is added to the container passed in, so the caller owns the
			// scope and lifetime of what is registered.
			container.Configure(config =>
			                    {
									// The component's loader is registered as an instance, so it
									// has to be set on the component before this runs.
									config.RegisterInstance<IComponentLoader>(component.ComponentLoader, LifetimePolicy.Singleton);

									// Document serialization services
									config.RegisterType<IStackupDocumentDataSerializer, StackupDocumentDataSerializer>();

									// Default features provider
									config.RegisterType<IFeaturesProvider, DefaultFeaturesProvider>(NamedImplementations.DefaultFeaturesProvider, LifetimePolicy.Singleton);

									// Default stackup templates provider
									config.RegisterType<IStackupTemplateProvider, DefaultStackupTemplateProvider>(NamedImplementations.DefaultStackupTemplateProvider, LifetimePolicy.Singleton);

									// Default implementations of the layer schema
									config.RegisterType<ILayerSchemaProvider, DefaultLayerSchemaProvider>(NamedImplementations.DefaultLayerSchemaProvider, LifetimePolicy.Singleton);
									// This name is resolved later in this same block for the
									// linked objects provider, so both places must use the same
									// name.
									config.RegisterType<ILayerSchemaExtensionProvider, DefaultLayerSchemaExtensionProvider>(NamedImplementations.DefaultLayerSchemaExtensionProvider, LifetimePolicy.Singleton);

									// Default material library data source.
									config.RegisterType<IEntityLibrary, ExtensibleLibraryDataSource>(
																				NamedImplementations.DefaultMaterialLibrary,
																				LifetimePolicy.Singleton);

									// Register the data source as the default layer schema.
									config.RegisterType<ITypeMetadataProvider, ExtensibleLibraryDataSource>(NamedImplementations.DefaultLayerSchema, LifetimePolicy.Singleton);

									// Registered without a lifetime policy, so each resolution
									// gives a new client factory.
									config.RegisterType<IServiceClientFactory, DefaultServiceClientFactory>();

									// The placeholder path must be replaced through a constructor
									// override when resolving, and isReadOnly is true unless
									// overridden.
									config.RegisterType<IExtensibleLibraryService, ExtensibleLibraryService>(
												"ExtensibleLibraryServiceFromFile",
												new CtorParameterOverride("storageFilePath", "storageFilePath parameter must be overriden"),
												new CtorParameterOverride("isReadOnly", true));

									// Register an unresolved instance of ExtensibleLibraryService class as a service from a serialized stream.
									// Must be overridden by client code with a concrete value for 'stream' constructor parameter by using the Ctor overrides.
									// Make sure to pass the type of 'stream' parameter explicitly to avoid default interpretation string()'.
									config.RegisterType<IExtensibleLibraryService, ExtensibleLibraryService>(
												"ExtensibleLibraryServiceFromStream",
												new CtorParameterOverride("stream", typeof(Stream), "stream parameter must be overriden"));

                                    // Available linked objects provider for available extensible component library types
                                    config.RegisterInstance<ILinkedObjectsProvider>(new LayerTypeLinkedObjectsProvider(container.Resolve<ILayerSchemaExtensionProvider>(NamedImplementations.DefaultLayerSchemaExtensionProvider)), LifetimePolicy.Singleton);
                                });
		}
	}
}
