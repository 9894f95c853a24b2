/*
 * A vault-service search source for components, used when the connection lacks REST search support
 * or is a content vault. The constructor creates the vault client, adds a projects client only for
 * an absolute projects URL, and fixes once whether filters are offered. Plain and revision
 * searches hand the clients supplied by the base class to ValultServiceResultEnumerator.
 * FailedVaultRequest wraps a failed raw search result as an exception.
 */
using System;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Search;
using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.VaultService
{
    internal sealed class VaultServerSearchSource : AbstractServerSearchSource
    {
        private static readonly IRuleProcessor<VaultServiceProxy.ALU_SearchConditionBooleanQuery>
            RuleProcessor = new VaultServiceRuleProcessorEx();

        public VaultServerSearchSource(IAfsConnectionInfo info,
            IUiDispatcher dispatcher,
            ServerRelatedDetails serverRelatedDetails,
            IInternalOptions internalOptions) : base(info, dispatcher, serverRelatedDetails)
        {
            VaultClient = new VaultClientSM(info.ServerUrl) {ExpirationTimeout = TimeSpan.FromDays(1)};

            // IsWellFormedUriString returns false for null, empty or relative strings, so
            // ProjectsClient stays unset in those cases.
            if (Uri.IsWellFormedUriString(info.ProjectsServiceUrl, UriKind.Absolute))
            {
                ProjectsClient = new ProjectsClient(info.ProjectsServiceUrl);
            }

            // Filters need an online source and the legacy AFS filter option. The value is fixed
            // at construction, because a change in offline state rebuilds the source.
            HasFilters = !IsOffline && internalOptions.IsLegacyAfsFiltersSupported;
        }

        public override bool HasFilters { get; }

        /// <summary>
        /// Left empty, so lifecycle state retrieval does nothing for this source.
        /// </summary>
        public override void RetrieveLifeCycleStates()
        {
        }

        protected override ISearchResultEnumerator SearchInternal(
            VaultClient vaultClient,
            ProjectsClient projectClient,
            SearchRequest request)
        {
            return new ValultServiceResultEnumerator(RuleProcessor, this, ServerRelatedDetails, vaultClient,
                projectClient, request);
        }

        protected override ISearchResultEnumerator SearchRevisionInternal(
            VaultClient vaultClient,
            ProjectsClient projectClient,
            RevisionSearchRequest request)
        {
            return new ValultServiceResultEnumerator(RuleProcessor, this, ServerRelatedDetails, vaultClient,
                projectClient, request);
        }
    }

    /// <summary>
    /// Takes its message from the raw result and keeps the whole result for callers that catch it.
    /// </summary>
    public class FailedVaultRequest : Exception
    {
        public FailedVaultRequest(VaultServiceProxy.ALU_RawSearchResult result) : base(result.Message)
        {
            Result = result;
        }

        public VaultServiceProxy.ALU_RawSearchResult Result { get; }
    }
}
