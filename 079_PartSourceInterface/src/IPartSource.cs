using System.Collections.Generic;
using PartSource.Interface.Data;
using PartSource.Interface.Preference;

namespace PartSource.Interface
{
    /// <summary>
    /// Contract every part source implements; searches may return one result per source.
    /// </summary>
    public interface IPartSource
    {
        /// <summary>
        /// Gets the type of the part source.
        /// </summary>
        /// <value>
        /// The type of the part source.
        /// </value>
        int PartSourceType { get; }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        string PartSourceGuid { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string PartSourceName { get; }

        /// <summary>
        /// Searches with the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        IEnumerable<PartSearchResult> SearchByKeyWord(PartSearchRequest request);
        /// <summary>
        /// The supplier and manufacturer searches take subtypes that add a name filter.
        /// </summary>
        IEnumerable<PartSearchResult> SearchBySupplierPartNumber(SupplierSearchRequest request);
        IEnumerable<PartSearchResult> SearchByManufacturerPartNumber(ManufacturerSearchRequest request);

        int GetTypeOfPartChoice();
        /// <summary>
        /// Options take the same names as the search requests; see Constatnts.
        /// </summary>
        IEnumerable<PartItemResult> GetPartItemsByIdentifiers(IEnumerable<PartChoiceIdentifier> listOfIdentifier, List<string> options);
    }
}
