/*
 * Creates service clients for data sources, with a shortcut when the source definition is itself a
 * stackup document. In that case the document is cast to IServiceClient and returned as its own
 * client; every other source goes to the default factory.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.LayerStackManager.Implementation
{
    internal class LayerTypeExtensionServiceClientFactory : DefaultServiceClientFactory
    {
        public LayerTypeExtensionServiceClientFactory(IDIContainer container) : base(container)
        {
        }

        public override IServiceClient CreateClient(ISourceDefinition sourceDefinition)
        {
            if (sourceDefinition is IStackupDocument document)
                return (IServiceClient)document;
            return base.CreateClient(sourceDefinition);
        }
    }
}
