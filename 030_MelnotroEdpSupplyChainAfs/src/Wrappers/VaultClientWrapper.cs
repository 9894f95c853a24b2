/*
 * Adapts a VaultClientSM created for one service URL to IVaultClient. Every member forwards to
 * that client. The two filter-based queries copy their results into lists, so callers receive a
 * collection that is already filled rather than a lazy sequence. The other calls return the
 * client's values as they come.
 */
namespace Melnotro.Edp.SupplyChain.Afs.Wrappers
{
  using System.Collections.Generic;
  using System.Linq;
  using Melnotro.Sdk.DxpAppServer;
  using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

  /// <inheritdoc />
  internal class VaultClientWrapper : IVaultClient
  {
    private readonly Melnotro.Sdk.DxpAppServer.VaultClient client;

    public VaultClientWrapper(string serviceUrl)
    {
      this.client = new VaultClientSM(serviceUrl);
    }

    /// <inheritdoc />
    public string SessionId
    {
      // The session id is stored on the underlying client, so setting it changes the session used
      // by every later call.
      get => this.client.SessionID;
      set => this.client.SessionID = value;
    }

    /// <inheritdoc />
    public string Guid => this.client.Guid;

    /// <inheritdoc />
    public string Name => this.client.VaultInfo.HRID;

    /// <inheritdoc />
    public string ServiceUrl => this.client.ServiceURL.ToString();

    /// <inheritdoc />
    public IReadOnlyCollection<VaultItemRevision> GetItemRevisions(string filter, VaultRequestOptions options)
    {
      // ToList enumerates the client's result once, here, before returning.
      return this.client.GetItemRevisions(filter, options).ToList();
    }

    /// <inheritdoc />
    public VaultItem GetItemByGuid(string guid, VaultRequestOptions options)
    {
      return this.client.GetItemByGuid(guid, options);
    }

    /// <inheritdoc />
    public VaultItemRevision GetItemRevisionByGuid(string guid, VaultRequestOptions options)
    {
      return this.client.GetItemRevisionByGuid(guid, options);
    }

    /// <inheritdoc />
    public IReadOnlyCollection<VaultItemRevisionLink> GetItemRevisionLinks(string filter, VaultRequestOptions options)
    {
      // Copied into a list for the same reason as GetItemRevisions.
      return this.client.GetItemRevisionLinks(filter, options).ToList();
    }

    /// <inheritdoc />
    public IReadOnlyCollection<string> GetImageDownloadUrls(List<string> imageKeys)
    {
      // The key list is passed through as is, and the returned collection is not copied.
      return this.client.GetImageDownloadUrls(imageKeys);
    }

    /// <inheritdoc />
    public VaultServiceProxy.ALU_RawSearchResult ALU_RawSearchVault(VaultServiceProxy.ALU_RawSearchParams parameters)
    {
      return this.client.ALU_RawSearchVault(parameters);
    }
  }
}
