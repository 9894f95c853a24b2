/*
 * Wires the component search server wrapper into a dependency container by mapping each concrete
 * class to the interface it is resolved by. Register takes the builder from its caller and adds
 * eight mappings in one pass, keeping no state of its own.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.ServerWrapper.CategorySettings;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Generics;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services;
using Melnotro.Edp.Search.Common.AFS;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper {
    public sealed class ServerTypeRegestration {
        public void Register(IContainerBuilder builder) {
            // The source provider, settings interaction factory and caching client factory go
            // through Register rather than the RegisterSingeltone call used below.
            builder.Register<ServerSearchSourceProvider, IServerSearchSourceProvider>();
            builder.Register<ComponentSettingsServerInteractionFactory, IComponentSettingsServerInteractionFactory>();
            builder.Register<VaultCachingClientFactory, IVaultCachingClientFactory>();

            // The converter, component service, placer, internal service and cache all go through
            // RegisterSingeltone.
            builder.RegisterSingeltone<UlbConverter, IUlbConverter>();
            builder.RegisterSingeltone<AfsComponentService, IAfsComponentService>();
            builder.RegisterSingeltone<GenericComponentPlacer, IGenericComponentPlacer>();
            builder.RegisterSingeltone<GenericComponentsInternalService, IGenericComponentsInternalService>();
            builder.RegisterSingeltone<GenericComponentsCache, IGenericComponentsCache>();
        }
    }
}
