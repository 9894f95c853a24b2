using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Catalog;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Represents service for lookup supply chain data of SPN, MPN.
    /// </summary>
    public interface IBomSupplierDataProvider
    {
        /// <summary>
        /// Converts array of SPNs to a set of concrete supply chain parts.
        /// </summary>
        /// <param name="spnItems"> Array of SPNs to convert.</param>
        /// <param name="partChoiceFactory"> Factory to create part-choice lists</param>
        /// <param name="useDirectApi"> Use Direct API if true, Project Server API if false. The later option is for IBE compatibility.</param>
        IDictionary<SpnItem, IResult<IBomPartChoice>> GetPartChoiceForSpn(IEnumerable<SpnItem> spnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false);
        
        /// <summary>
        /// Converts array of SPNs to a set of concrete supply chain parts.
        /// </summary>
        /// <param name="spnItems"> Array of SPNs to convert.</param>
        /// <param name="partChoiceFactory"> Factory to create part-choice lists</param>
        /// <param name="useDirectApi"> Use Direct API if true, Project Server API if false. The later option is for IBE compatibility.</param>
        /// <param name="cancellationToken"> A token to cancel the task.</param>
        Task<IDictionary<SpnItem, IResult<IBomPartChoice>>> GetPartChoiceForSpnAsync(IEnumerable<SpnItem> spnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi, CancellationToken cancellationToken);

        /// <summary>
        /// Converts array of MPNs to a set of concrete supply chain parts.
        /// </summary>
        /// <param name="mpnItems"> Array of MPNs to convert.</param>
        /// <param name="partChoiceFactory"> Factory to create part-choice lists</param>
        /// <param name="useDirectApi"> Use Direct API if true, Aggregator API if false. The later option is for IBE compatibility.</param>
        IDictionary<MpnItem, IResult<IEnumerable<IBomPartChoice>>> GetPartChoicesForMpn(IEnumerable<MpnItem> mpnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false);

        /// <summary>
        /// Converts array of MPNs to a set of concrete supply chain parts.
        /// </summary>
        /// <param name="mpnItems"> Array of MPNs to convert.</param>
        /// <param name="partChoiceFactory"> Factory to create part-choice lists</param>
        /// <param name="useDirectApi"> Use Direct API if true, Aggregator API if false. The later option is for IBE compatibility.</param>
        /// <param name="cancellationToken"> A token to cancel the task.</param>
        Task<IDictionary<MpnItem, IResult<IEnumerable<IBomPartChoice>>>> GetPartChoicesForMpnAsync(IEnumerable<MpnItem> mpnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi, CancellationToken cancellationToken);

        /// <summary>
        /// Converts array of Vault Item GUIDs to a set of concrete supply chain parts.
        /// </summary>
        /// <param name="vaultGuid"> Vault Datacard GUID to convert.</param>
        /// <param name="itemGuids">Array of Item GUIDs to convert.</param>
        /// <param name="partChoiceFactory"> Factory to create part-choice lists</param>
        /// <param name="useDirectApi"> Use Direct API if true, Aggregator API if false. The later option is for IBE compatibility.</param>
        IDictionary<string, IResult<IEnumerable<IBomPartChoice>>> GetPartChoicesFromVault(string vaultGuid, IEnumerable<string> itemGuids, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false);

        /// <summary>
        /// Converts array of Vault Item GUIDs to a set of concrete supply chain parts.
        /// </summary>
        /// <param name="vaultGuid"> Vault Datacard GUID to convert.</param>
        /// <param name="itemGuids">Array of Item GUIDs to convert.</param>
        /// <param name="partChoiceFactory"> Factory to create part-choice lists</param>
        /// <param name="useDirectApi"> Use Direct API if true, Aggregator API if false. The later option is for IBE compatibility.</param>
        /// <param name="cancellationToken"> A token to cancel the task.</param>
        Task<IDictionary<string, IResult<IEnumerable<IBomPartChoice>>>> GetPartChoicesFromVaultAsync(string vaultGuid, IEnumerable<string> itemGuids, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false);


        /// <summary>
        /// Returns revision information about up-to-date items.
        /// </summary>
        /// <param name="options">Ensures that returned revision matches revisions asked, determined by <see cref="GetRevisionInfoOption.VerifyCheckedOutRevision"/></param>
        IDictionary<string, IResult<IVaultRevisionInfo>> GetVaultRevisionsInfo(string vaultGuid, IEnumerable<GetRevisionInfoGuids> guids, ISet<GetRevisionInfoOption> options = null);

        /// <summary>
        /// Returns revision information about up-to-date items.
        /// </summary>
        /// <param name="options">Ensures that returned revision matches revisions asked, determined by <see cref="GetRevisionInfoOption.VerifyCheckedOutRevision"/></param>        
        Task<IDictionary<string, IResult<IVaultRevisionInfo>>> GetVaultRevisionsInfoAsync(string vaultGuid, IEnumerable<GetRevisionInfoGuids> guids, ISet<GetRevisionInfoOption> options = null);


        /// <summary>
        /// Gets the list of available currencies for specified supplier data provider.
        /// </summary>
        IEnumerable<string> AvailableCurrencies { get; }
        
        /// <summary>
        /// Converts amount between two currencies using internal exchange rate table.
        /// </summary>
        /// <param name="amount"> amount to convert.</param>
        /// <param name="fromCurrency"> ISO currency name in FROM position</param>
        /// <param name="toCurrency"> ISO currency name in TO position</param>
        double ConvertCurrency(double amount, string fromCurrency, string toCurrency);

        /// <summary>
        /// Returns the list of allowed suppliers.
        /// </summary>
        IContainsCollection<string> AllowedSuppliers { get; }

        /// <summary>
        /// Returns supplier aliases.
        /// Key is a supplier name, value is alias.
        /// </summary>
        IDictionary<string, IContainsCollection<string>> SupplierAliases { get; }

        /// <summary>
        /// Checks whether supplier name or its alias is among allowed suppliers.
        /// Returns the normalized supplier name if it's allowed, null otherwise.
        /// </summary>
        string NormalizeSupplierName(string nameOrAlias);
    }
}
