/*
 * Defines what a part provider exposes: its identity and source kind, an enable switch, an
 * availability check, loading and saving of preferences, lookups of parts singly, in batches and
 * by Spn, and the manufacturer list. The three enums classify providers, part sources and part
 * choices, and some of their names are aliases that share a value. Get and GetAsync are overloaded
 * by request type, so the request class chooses which lookup runs.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;

namespace Melnotro.Edp.SupplyChain.Contracts.PartProviders
{
    /// <summary>
    /// The aliases share values: None and Unknown are 0, Internal and PartCatalog are 1, and Cloud
    /// and Melnotro are 2.
    /// </summary>
    public enum PartProviderType
    {
        Unknown = 0,
        None = Unknown,
        PartCatalog = 1,
        Melnotro = 2,

        // The vault part catalog is the internal provider; the Melnotro provider is the cloud one.
        Internal = PartCatalog,
        Cloud = Melnotro,

        // Where a part shown by the part search comes from, as the part search plug-in (024) names it.
        Browser = 3,
        PartChoices = 4,
        Component = 5,
        Specification = 6,
        DxpCompanyVault = 7,
    }

    public enum PartSourceType
    {
        Unknown = 0,
        Alnevio = 1,
        Odbc = 2,
        Internal = 3,

        Cloud = Alnevio,
    }

    /// <summary>
    /// No member is 0, so default(PartChoiceType) has no name; Service and Alnevio are both 1.
    /// </summary>
    public enum PartChoiceType
    {
        Alnevio = 1,
        OdbcInternalId = 2,
        OdbcMpn = 3,
        UnlinkedMpn = 4,

        Service = Alnevio
    }

    public interface IPartProvider
    {
        PartProviderInfo ProviderInfo { get; }
        PartSourceType PartSourceType { get; }
        bool Enabled { get; set; }

        bool IsAvailable();
        
        /// <summary>
        /// These take no arguments, so each provider keeps its own preference state between the two
        /// calls.
        /// </summary>
        void LoadPreferences();
        void SavePreferences();

        PartsResult Get(PartsRequest request);
        Task<PartsResult> GetAsync(PartsRequest request);

        BatchPartsResult Get(BatchPartsRequest request);
        /// <summary>
        /// The batch async overloads take a CancellationToken, but the single-request GetAsync
        /// above takes none.
        /// </summary>
        Task<BatchPartsResult> GetAsync(BatchPartsRequest request, CancellationToken cancellationToken);

        BatchPartsBySpnResult Get(BatchGetBySpnRequest request);
        Task<BatchPartsBySpnResult> GetAsync(BatchGetBySpnRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// The list is returned as read-only, so callers cannot change the provider's manufacturer
        /// list through it.
        /// </summary>
        IReadOnlyList<ManufacturerInfo> GetAllManufactures();
    }
}
