/*
 * Searches one kind of model, chosen by the kind argument, through a vault client built from the
 * server URL. Queries are built by a static rule processor shared by all instances, which encodes
 * field names. Plain and revision searches both go through ValultServiceResultEnumerator, with no
 * projects client.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Search;
using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.VaultService
{
    internal sealed class VaultServerModelsSearchSource : AbstractServerModelsSearchSource
    {
        /// <summary>
        /// One processor instance serves every model source of this type.
        /// </summary>
        private static readonly IRuleProcessor<VaultServiceProxy.ALU_SearchConditionBooleanQuery>
            RuleProcessor = new VaultServiceRuleProcessorEx();

        public VaultServerModelsSearchSource(
            IAfsConnectionInfo info,
            IUiDispatcher dispatcher,
            ServerRelatedDetails serverRelatedDetails,
            ModelKind kind) : base(info, dispatcher, serverRelatedDetails, kind)
        {
            // Each instance owns its own vault client for the connection's server URL, with the
            // expiration timeout set to one day.
            VaultClient = new VaultClientSM(info.ServerUrl) {ExpirationTimeout = System.TimeSpan.FromDays(1)};
        }

        /// <summary>
        /// Model searches through the vault service never offer filters.
        /// </summary>
        public override bool HasFilters => false;

        protected override ISearchResultEnumerator SearchInternal(SearchRequest request) =>
            new ValultServiceResultEnumerator(RuleProcessor, this, ServerRelatedDetails, VaultClient, null, request);

        protected override ISearchResultEnumerator SearchRevisionInternal(RevisionSearchRequest request) =>
            new ValultServiceResultEnumerator(RuleProcessor, this, ServerRelatedDetails, VaultClient, null, request);
    }
}
