using Melnotro.Edp.PartSearch.Engine.DxpServerSdk;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.PartSearch.Engine.Interfaces.ModelPreviews;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Analytics;
using Melnotro.Edp.Search.Common.X2.Analytics;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.SupplyChain.Views.Services;
using IServiceProvider = Melnotro.Edp.PartSearch.Engine.Interfaces.IServiceProvider;

namespace Melnotro.Edp.PartSearch.Plugin
{
    /// <summary>
    /// The services of the part search inside the host: the engine over the workspace server (022),
    /// the host interaction of this plug-in and the shared search services.
    /// </summary>
    internal class ServiceProvider : IServiceProvider
    {
        private readonly IDxpHelper dxpHelper = new DxpHelper();
        private readonly IComponentPlacer componentPlacer = new ComponentPlacer();
        private readonly ISupplyDataInserter supplyDataInserter = new SupplyDataInserter();
        private readonly IPreviewViewModelManager previewViewModelManager = new PreviewViewModelManager();
        private readonly IAcquisitionRequestsService acquisitionRequestsService = new AcquisitionRequestsService();
        private IAnalyticsMonitor analyticsMonitor;

        public IPartChoiceManager GetPartChoiceManager(VaultId vaultId) => new PartChoiceManager(vaultId);

        public IPartSearchComponentService GetComponentService() => new PartSearchComponentService();

        public IPartSearchUnitsSource GetPartSearchUnitsSource() => new PartSearchUnitsSource();

        public IUnmanagedSupplyChainManager GetUnmanagedPartChoiceManager() => new UnmanagedSupplyChainManager();

        public IDxpHelper GetDxpHelper() => dxpHelper;

        public IComponentPlacer GetComponentPlacer() => componentPlacer;

        public ISupplyDataInserter GetSupplyDataInserter() => supplyDataInserter;

        public IPreviewViewModelManager GetPreviewViewModelManager() => previewViewModelManager;

        /// <summary>
        /// Made on first use, as it reads the host's analytics monitor.
        /// </summary>
        public IAnalyticsMonitor GetAnalyticsMonitor() => analyticsMonitor ?? (analyticsMonitor = new AnalyticsMonitor());

        public IVaultStatictics GetVaultStatistics() => new VaultStatistics();

        public ISupplierLinksPresentationManager GetSupplierLinksPresentationManager() => new SupplierLinksPresentationManager();

        public IAcquisitionRequestsService GetAcquisitionRequestsService() => acquisitionRequestsService;

        public IBaseOptionsManager GetOptionsManager() => new PartSearchOptionsManager();
    }
}
