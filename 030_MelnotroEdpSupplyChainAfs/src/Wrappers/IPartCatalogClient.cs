/*
 * Declares the part catalog operations the supply chain calls on one portal part catalog service:
 * three part searches taking the same request type, lookups of dynamic data and part choices by
 * item guids, an upsert of part choice changes, and two parameterless option queries.
 */
namespace Melnotro.Edp.SupplyChain.Afs.Wrappers
{
  using System.Collections.Generic;
  using Melnotro.Sdk.DxpAppServer;
  using PartCatalog2ServiceProxy = Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;

  /// <summary>Defines part catalog client that targets to interactive with portal's PartCatalog.</summary>
  /// <seealso cref="PartCatalog2ServiceProxy.PartCatalogService"/>
  public interface IPartCatalogClient
  {
    /// <summary>
    /// Each search returns its responses as a read-only collection.
    /// </summary>
    IReadOnlyCollection<PartCatalog2ServiceProxy.PartSearchResponse> SearchPartByKeyword(
      PartCatalog2ServiceProxy.PartSearchRequest request);

    IReadOnlyCollection<PartCatalog2ServiceProxy.PartSearchResponse> SearchPartBySupplierPartNumber(
      PartCatalog2ServiceProxy.PartSearchRequest request);

    IReadOnlyCollection<PartCatalog2ServiceProxy.PartSearchResponse> SearchPartByManufacturerPartNumber(
      PartCatalog2ServiceProxy.PartSearchRequest request);

    /// <summary>
    /// Both sequences are sent as given; the wrapper below enumerates each once.
    /// </summary>
    IReadOnlyCollection<PartCatalog2ServiceProxy.ComponentDynamicData> GetComponentDynamicData(
      IEnumerable<string> itemGuids,
      IEnumerable<string> options);

    IReadOnlyCollection<PartCatalog2ServiceProxy.PartChoice> GetPartChoicesInfo(PartCatalog2ServiceProxy.PartIdentifier partIdentifier);

    IReadOnlyCollection<PartCatalog2ServiceProxy.PartChoice> GetPartChoicesByComponent(string itemGuid);

    IReadOnlyCollection<PartCatalog2ServiceProxy.PartChoice> GetPartChoicesByMultipleComponents(IEnumerable<string> itemGuids);

    void UpsertPartChoices(IEnumerable<PartCatalog2ServiceProxy.PartChoiceChange> changes);

    /// <summary>
    /// In PartCatalogClientWrapper these two answers come from one cached load, so once that load
    /// succeeds, later calls do not reach the service.
    /// </summary>
    IReadOnlyCollection<PartCatalog2ServiceProxy.PartSource> GetActiveSuppliers();

    IReadOnlyCollection<PartCatalog2ServiceProxy.PartSourceOptions> GetPartSourceOptions();
  }
}
