/*
 * Supplies the general REST search source and the rule processor it uses to turn rules into
 * search-service conditions. SearchServerRestSearchSource owns a ComponentSearchVaultClient whose
 * background caching settings come from the internal options. It forwards cache control calls
 * (clearing memory, marking folders dirty, folder updates, life cycle states) to that client. Each
 * search runs through a new SearchServiceRestResultEnumerator, built with a fresh
 * SearchServiceRestRuleProcessorEx and the vault and projects clients the base class passes in.
 * FacetsAndTotal is an immutable pair of facets and a total count.
 */
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Sdk.DxpAppServer;
using System;
using System.Collections.Generic;
using Melnotro.Edp.Interfaces;
using Melnotro.Edp.Search.Common.X2;
using Melnotro.Sdk.DxpAppServer.Search;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response;
using Melnotro.Sdk.DxpAppServer.Exceptions;
using Melnotro.Sdk.DxpAppServer.Model;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;
using Melnotro.Sdk.DxpAppServer.Vault;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.SearchServiceRest
{
    /// <summary>
    /// Immutable holder: both values are set once in the constructor and exposed through get-only
    /// properties.
    /// </summary>
    public class FacetsAndTotal
    {
        public FacetsAndTotal(DtoFacet[] facets, int totalCount)
        {
            this.Facets = facets;
            this.TotalCount = totalCount;
        }

        public DtoFacet[] Facets { get; }
        public int TotalCount { get; }
    }

    internal class SearchServiceRestRuleProcessorEx : SearchServiceRestRuleProcessor
    {
        /// <summary>
        /// Field names pass through ParameterUtils.EncodeVaultParamName with an empty type, the
        /// same encoder the vault enumerator applies to result parameter names with their real
        /// types.
        /// </summary>
        protected override DtoSearchConditionTerm CreateTerm(string field, string value)
        {
            return  new DtoSearchConditionTerm()
            {
                Field = ParameterUtils.EncodeVaultParamName(field, ""),
                Value = value
            };
        }
        public SearchServiceRestRuleProcessorEx() : base()
        {
        }
    }

    internal sealed class SearchServerRestSearchSource : AbstractServerSearchSource, ICacheControl
    {
	    private static IRuleProcessor<DtoSearchConditionBooleanQuery> RuleProcessor => new SearchServiceRestRuleProcessorEx();

	    /// <summary>
	    /// Shadows the base property with the concrete type; the getter uses as, so it yields null
	    /// if the base holds a client of another type.
	    /// </summary>
	    public new ComponentSearchVaultClient VaultClient
	    {
		    get => base.VaultClient as ComponentSearchVaultClient;
		    set => base.VaultClient = value;
	    }

        public SearchServerRestSearchSource(IAfsConnectionInfo info, IUiDispatcher dispatcher, ServerRelatedDetails serverRelatedDetails, IInternalOptions internalOptions)
            : base(info, dispatcher, serverRelatedDetails)
        {
            VaultClient = new ComponentSearchVaultClient(
                SpecialFolderMelnotroAllUserApplicationData, info.ServerUrl,
                info.SearchServiceUrl, info.Id, info.Name,
                info.UserGuid, internalOptions.IsBackgroundCachingEnabled, internalOptions.BackgroundCachingThreads, ConnectionInfo, new Logger())
            {
                ExpirationTimeout = TimeSpan.FromDays(1)
            };

            // ProjectsClient is assigned only when ProjectsServiceUrl is a well-formed absolute
            // URI; otherwise this constructor leaves it untouched.
            if (Uri.IsWellFormedUriString(info.ProjectsServiceUrl, UriKind.Absolute))
            {
                this.ProjectsClient = new ProjectsClient(info.ProjectsServiceUrl);
            }
        }

        public void ClearMemoryCache()
        {
            VaultClient.ClearMemoryCache();
        }

        public void Reset()
        {
            // Passes null rather than a list of folder GUIDs.
            VaultClient.MarkFoldersDirty(null);
        }

        public void OnServerFoldersUpdated(List<string> guids)
        {
            VaultClient.OnServerFoldersUpdated(guids);
        }

        public override void RetrieveLifeCycleStates()
        {
            VaultClient.RetrieveLifeCycleStates();
        }

        /// <summary>
        /// Uses the clients passed as arguments, not the VaultClient and ProjectsClient properties.
        /// </summary>
        protected override ISearchResultEnumerator SearchInternal(VaultClient vailtClient, ProjectsClient projectsClient, SearchRequest request)
        {
            return new SearchServiceRestResultEnumerator(RuleProcessor, this, ServerRelatedDetails, vailtClient, projectsClient, request);
        }

        protected override ISearchResultEnumerator SearchRevisionInternal(VaultClient vaultClient, ProjectsClient projectsClient, RevisionSearchRequest request)
        {
            return new SearchServiceRestResultEnumerator(RuleProcessor, this, ServerRelatedDetails, vaultClient, projectsClient, request);
        }
    }
}
