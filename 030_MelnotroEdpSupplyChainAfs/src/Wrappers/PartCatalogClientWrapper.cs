/*
 * Adapts a PartCatalog2ClientSM built for one service URL to IPartCatalogClient. Search,
 * dynamic-data and part-choice calls go straight to that client, with sequence arguments copied
 * into arrays first. Active suppliers and part source options are fetched together by a lazy
 * loader, using the session id the client holds at that moment. Both getters then read from that
 * one cached result, so the session id in effect at the first such call is the one used for both
 * lists.
 */
namespace Melnotro.Edp.SupplyChain.Afs.Wrappers
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.ExceptionServices;
  using System.Threading.Tasks;
  using Melnotro.Sdk.DxpAppServer;
  using PartCatalog2ServiceProxy = Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;

  /// <inheritdoc />
  internal class PartCatalogClientWrapper : IPartCatalogClient
  {
    /// <summary>
    /// Kept so the options loader can build its own PartCatalog2Client instances against the same
    /// service.
    /// </summary>
    private readonly string serviceUrl;
    private readonly PartCatalog2ClientSM client;
    private readonly Lazy<PartCatalogOptions> partCatalogOptionsFastLoader;

    public PartCatalogClientWrapper(string serviceUrl)
    {
      this.serviceUrl = serviceUrl;

      this.client = new PartCatalog2ClientSM(serviceUrl);

      // PublicationOnly makes concurrent first callers share the first load that completes. A load
      // that throws is not cached by Lazy, so a later call loads again.
      this.partCatalogOptionsFastLoader = new Lazy<PartCatalogOptions>(
        this.GetPartCatalogOptionsFast,
        System.Threading.LazyThreadSafetyMode.PublicationOnly);
    }

    /// <inheritdoc />
    public string SessionId
    {
      // The session id lives on the underlying client, so setting it affects every later call made
      // through it, including the options load if that has not run yet.
      get => this.client.SessionID;
      set => this.client.SessionID = value;
    }

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartSearchResponse> SearchPartByKeyword(PartCatalog2ServiceProxy.PartSearchRequest request)
      => this.client.SearchPartByKeyWord(request);

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartSearchResponse> SearchPartBySupplierPartNumber(PartCatalog2ServiceProxy.PartSearchRequest request)
      => this.client.SearchPartBySupplierPartNumber(request);

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartSearchResponse> SearchPartByManufacturerPartNumber(PartCatalog2ServiceProxy.PartSearchRequest request)
      => this.client.SearchPartByManufacturerPartNumber(request);

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.ComponentDynamicData> GetComponentDynamicData(
      IEnumerable<string> itemGuids,
      IEnumerable<string> options)
    {
      // ToArray enumerates each sequence once, before the service is called; a null argument
      // throws ArgumentNullException at this point.
      return this.client.GetComponentDynamicData(itemGuids.ToArray(), options.ToArray());
    }

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartChoice> GetPartChoicesInfo(PartCatalog2ServiceProxy.PartIdentifier partIdentifier)
      => this.client.GetPartChoicesInfo(partIdentifier);

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartChoice> GetPartChoicesByComponent(string itemGuid)
      => this.client.GetPartChoicesByComponent(itemGuid);

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartChoice> GetPartChoicesByMultipleComponents(IEnumerable<string> itemGuids)
      => this.client.GetPartChoicesByMultipleComponents(itemGuids.ToArray());

    /// <inheritdoc />
    public void UpsertPartChoices(IEnumerable<PartCatalog2ServiceProxy.PartChoiceChange> changes)
      => this.client.UpsertPartChoices(changes.ToArray());

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartSource> GetActiveSuppliers()
      => this.partCatalogOptionsFastLoader.Value.ActiveSuppliers;

    /// <inheritdoc />
    public IReadOnlyCollection<PartCatalog2ServiceProxy.PartSourceOptions> GetPartSourceOptions()
      => this.partCatalogOptionsFastLoader.Value.PartSourceOptions;

    /// <summary>
    /// Runs the two option requests in parallel on separate PartCatalog2Client instances and waits
    /// for both before building the combined result.
    /// </summary>
    private PartCatalogOptions GetPartCatalogOptionsFast()
    {
      try
      {
        // Read once, before the tasks start, so both requests use the same session id even if
        // SessionId changes while they run.
        string sessionId = this.client.SessionID;
        var getActiveSuppliers = Task<IReadOnlyCollection<PartCatalog2ServiceProxy.PartSource>>.Factory.StartNew(
          () => new PartCatalog2Client(this.serviceUrl).GetActiveSuppliers(sessionId));
        var getPartSourceOptions = Task<IReadOnlyCollection<PartCatalog2ServiceProxy.PartSourceOptions>>.Factory.StartNew(
          () => new PartCatalog2Client(this.serviceUrl).GetPartSourceOptions(sessionId));

        // If either task fails, WaitAll throws an AggregateException only after both tasks have
        // finished, and no partial result is returned or cached.
        Task.WaitAll(getActiveSuppliers, getPartSourceOptions);
        return new PartCatalogOptions(getActiveSuppliers.Result, getPartSourceOptions.Result);
      }
      catch (AggregateException ex)
      {
        // Rethrows the first inner exception with its original stack trace, so callers see the
        // service's own exception type rather than the AggregateException; if both requests fail,
        // only the first inner exception surfaces.
        if (ex.InnerException != null)
        {
          ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
        }

        // Only reached when the aggregate has no inner exception; it is rethrown unchanged.
        throw;
      }
    }

    /// <summary>
    /// Immutable pair of the two option lists, so the lazy loader can cache both as a single value.
    /// </summary>
    private class PartCatalogOptions
    {
      public PartCatalogOptions(
        IReadOnlyCollection<PartCatalog2ServiceProxy.PartSource> activeSuppliers,
        IReadOnlyCollection<PartCatalog2ServiceProxy.PartSourceOptions> partSourceOptions)
      {
        this.ActiveSuppliers = activeSuppliers;
        this.PartSourceOptions = partSourceOptions;
      }

      public IReadOnlyCollection<PartCatalog2ServiceProxy.PartSource> ActiveSuppliers { get; }

      public IReadOnlyCollection<PartCatalog2ServiceProxy.PartSourceOptions> PartSourceOptions { get; }
    }
  }
}
