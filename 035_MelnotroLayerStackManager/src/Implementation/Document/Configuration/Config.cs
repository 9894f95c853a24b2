/*
 * Registers a stackup document and a set of services in a document's dependency-injection
 * container, and holds the names of the two mappers along with the prefix given to imported
 * material property names.
 */
using System;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Mapping;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Document.Configuration
{
    internal static class Config
    {
        /// <summary>
        /// MaterialSchemaMappingProfile puts this in front of each imported property name, so
        /// "Thickness" becomes "Material.Thickness".
        /// </summary>
        public static readonly string ImportedMaterialPropertyNamePrefix = "Material.";
        
        /// <summary>
        /// MapperProvider registers its two mappers under these names.
        /// </summary>
        public static readonly string   MaterialSchemaMapping  = "MaterialSchemaMapping";
        public static readonly string   DocumentDataMapping    = "DocumentDataMapping";

        /// <summary>
        /// Lazy builds one MapperProvider on first use, which is shared by every container set up
        /// here. Its default thread-safe mode builds only one instance even when first calls run at
        /// the same time.
        /// </summary>
        private static readonly Lazy<MapperProvider> mapperProvider
            = new Lazy<MapperProvider>();

        public static void SetupDocumentContainer(StackupDocument document, IDIContainer container)
            => container.Configure(config =>
            {
                // The same document object is registered under three interfaces, so resolving any
                // of them gives back this document.
                config.RegisterInstance((IStackupDocumentInternal)document, LifetimePolicy.External);
                config.RegisterInstance((IStackupDocument)document, LifetimePolicy.External);

                config.RegisterInstance((IMapperProvider)mapperProvider.Value, LifetimePolicy.External);
                config.RegisterInstance((ILinkedObjectsProvider)document, LifetimePolicy.External);
                // Unlike the instances above, these are registered by type, so the container
                // creates the implementations itself when they are resolved.
                config.RegisterType<IFeatureSetManager, FeatureSetManager>();
                config.RegisterType<IExtensibleLibraryDataSource, ExtensibleLibraryDataSource>();
                config.RegisterType<IServiceClientFactory, LayerTypeExtensionServiceClientFactory>();
            });
    }
}
