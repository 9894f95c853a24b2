/*
 * Declares the availability check that the part-search services extend, a source of attribute
 * units, and IServiceProvider, the registry through which callers reach each part-search service.
 * ServiceFactory stores the one IServiceProvider instance in use. Services deriving from
 * IPartSearchService, such as IDxpHelper, IComponentPlacer, ISupplyDataInserter and both
 * part-choice managers, expose IsServiceAvailable so callers can test a service before calling it.
 */
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.PartSearch.Engine.Interfaces.ModelPreviews;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Analytics;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.SupplyChain.Views.Services;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces
{
    public interface IPartSearchService
    {
        bool IsServiceAvailable();
    }

    public interface IPartSearchUnitsSource
    {
        System.Collections.Generic.IEnumerable<AttributeUnit> GetUnits();
    }

    public interface IServiceProvider
    {
        /// <summary>
        /// Part-choice managers are the only accessor here that takes an argument, a vault id, so
        /// each vault gets its own manager.
        /// </summary>
        IPartChoiceManager GetPartChoiceManager(VaultId vaultId);
        IPartSearchComponentService GetComponentService();
        IPartSearchUnitsSource GetPartSearchUnitsSource();
        IUnmanagedSupplyChainManager GetUnmanagedPartChoiceManager();
        IDxpHelper GetDxpHelper();
        IComponentPlacer GetComponentPlacer();
        ISupplyDataInserter GetSupplyDataInserter();
        IPreviewViewModelManager GetPreviewViewModelManager();
        IAnalyticsMonitor GetAnalyticsMonitor();
        IVaultStatictics GetVaultStatistics();
        ISupplierLinksPresentationManager GetSupplierLinksPresentationManager();
        IAcquisitionRequestsService GetAcquisitionRequestsService();
        IBaseOptionsManager GetOptionsManager();
    }
}
