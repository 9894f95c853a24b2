/*
 * Bundles the request runner, the two component placers (for server components and for server
 * models) and the AFS component service, so search sources and enumerators receive them as one
 * argument.
 */
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.AFS;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    internal class ServerRelatedDetails
    {
        /// <summary>
        /// Stores each argument as given, with no null checks, so a missing dependency only fails
        /// where a consumer uses it.
        /// </summary>
        public ServerRelatedDetails(RequestRunner requestRunner, IComponentPlacer<ServerPlacementInfo> placer,
            IComponentPlacer<ServerModelPlacementInfo> modelPlacer, IAfsComponentService componentService)
        {
            RequestRunner = requestRunner;
            Placer = placer;
            ModelPlacer = modelPlacer;
            ComponentService = componentService;
        }

        public IAfsComponentService ComponentService { get; }

        public RequestRunner RequestRunner { get; }

        public IComponentPlacer<ServerPlacementInfo> Placer { get; }

        public IComponentPlacer<ServerModelPlacementInfo> ModelPlacer { get; }
    }
}
