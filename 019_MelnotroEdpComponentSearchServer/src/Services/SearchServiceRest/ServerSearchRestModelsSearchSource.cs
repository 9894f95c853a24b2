/*
 * Provides a model search source that queries the REST search service. The constructor builds one
 * ComponentSearchVaultClient per instance, with background caching turned off and a one-day
 * expiration timeout. Each search or revision search goes to a new
 * SearchServiceRestResultEnumerator that gets that client and no projects client.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.X2;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Search;
using System;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.SearchServiceRest
{
	internal sealed class ServerSearchRestModelsSearchSource : AbstractServerModelsSearchSource
    {
        /// <summary>
        /// Expression-bodied, so every read builds a new rule processor and each enumerator gets
        /// its own instance.
        /// </summary>
        private static IRuleProcessor<DtoSearchConditionBooleanQuery> RuleProcessor => new SearchServiceRestRuleProcessorEx();

        public ServerSearchRestModelsSearchSource(IAfsConnectionInfo info, IUiDispatcher dispatcher, ServerRelatedDetails serverRelatedDetails, ModelKind kind)
            : base(info, dispatcher, serverRelatedDetails, kind)
        {
            VaultClient = new ComponentSearchVaultClient(
                SpecialFolderMelnotroAllUserApplicationData, info.ServerUrl,
                info.SearchServiceUrl, info.Id, info.Name,
                info.UserGuid, false, 0, ConnectionInfo, new Logger())
            {
                ExpirationTimeout = TimeSpan.FromDays(1)
            };
        }

        protected override ISearchResultEnumerator SearchInternal(SearchRequest request)
        {
            // The projects client argument is null here, unlike the general REST search source,
            // which passes one through.
            return new SearchServiceRestResultEnumerator(RuleProcessor, this, ServerRelatedDetails, VaultClient, null, request);
        }

        protected override ISearchResultEnumerator SearchRevisionInternal(RevisionSearchRequest request)
        {
            return new SearchServiceRestResultEnumerator(RuleProcessor, this, ServerRelatedDetails, VaultClient, null, request);
        }
    }
}
