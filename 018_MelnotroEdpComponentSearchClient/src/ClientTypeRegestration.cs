/*
 * Registers the client wrapper's services with a container builder, each as a singleton. Every
 * resolution of an interface such as IClientSearchSourceProvider then shares one instance. Each
 * placement info type gets its own placer. IComponentPlacer<LocalLibraryPlacementInfo>, which
 * LocalLibraryManager and LibraryRelatedDetails take, resolves to LocalLibraryComponentPlacer.
 */
using Melnotro.Edp.ComponentSearch.ClientWrapper.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Analytics;
using Melnotro.Edp.Search.Common.X2;
using Melnotro.Edp.Search.Common.X2.Analytics;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    public sealed class ClientTypeRegestration
    {
        /// <summary>
        /// Must run on the builder before the container is built, or these interfaces cannot be
        /// resolved.
        /// </summary>
        public void Register(IContainerBuilder builder)
        {
            builder.RegisterSingeltone<Logger, ILogger>();
            builder.RegisterSingeltone<InternalOptions, IInternalOptions>();
            builder.RegisterSingeltone<ComponentSearchOptionsManager, IComponentSearchOptionsManager>();
            builder.RegisterSingeltone<AfsConnectionsProvider, IAfsConnectionsProvider>();
            builder.RegisterSingeltone<ClientSearchSourceProvider, IClientSearchSourceProvider>();
            builder.RegisterSingeltone<VirtualSearchSourceProvider, IVirtualSearchSourceProvider>();
            builder.RegisterSingeltone<LocalLibraryComponentPlacer, IComponentPlacer<LocalLibraryPlacementInfo>>();
            builder.RegisterSingeltone<ServerComponentPlacer, IComponentPlacer<ServerPlacementInfo>>();
            builder.RegisterSingeltone<ServerModelPlacer, IComponentPlacer<ServerModelPlacementInfo>>();
            // Registered under its concrete type with no interface, so consumers such as
            // LocalLibraryManager depend on the ComponentService class itself.
            builder.RegisterSingeltone<Melnotro.Edp.Classes.ComponentService.ComponentService>();
            builder.RegisterSingeltone<SdkCommandSender, ICommandSender>();
            builder.RegisterSingeltone<LocalComponentPlaceBehavior, IPlaceBehavior<LocalLibraryPlacementInfo>>();
            builder.RegisterSingeltone<AnalyticsMonitor, IAnalyticsMonitor>();
            builder.RegisterSingeltone<SpecialFolderProvider, ISpecialFolderProvider>();
        }
    }
}
