namespace Melnotro.Edp.SupplyChain.Afs.Wrappers
{
  using System.Collections.Generic;
  using Melnotro.Sdk.DxpAppServer;
  using VaultServiceProxy = Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

  /// <summary>Defines vault client that targets to interactive with portal's Vault.</summary>
  /// <seealso cref="VaultServiceProxy.IVaultService"/>
  public interface IVaultClient
  {
    /// <summary>Gets the vault guid.</summary>
    string Guid { get; }

    /// <summary>Gets the vault name</summary>
    string Name { get; }

    /// <summary>Gets the session id.</summary>
    string SessionId { get; }

    /// <summary>Gets the uri of the portal's service.</summary>
    string ServiceUrl { get; }

    /// <summary>Gets the instances of the Vault Objects' Revisions that are stored in the Vault.</summary>
    /// <param name="filter">The data filter to do not request all vault items.</param>
    /// <param name="options">The object containing the flags to indicate optional properties of the vault object</param>
    IReadOnlyCollection<VaultItemRevision> GetItemRevisions(string filter, VaultRequestOptions options);

    /// <summary>Gets an instance of the Vault Object that is stored in the Vault by the Guid.</summary>
    /// <param name="guid">The guid of the Vault object.</param>
    /// <param name="options">The object containing the flags to indicate optional properties of the vault object.</param>
    VaultItem GetItemByGuid(string guid, VaultRequestOptions options);

    /// <summary>Gets an instance of the Vault Object Revision that is stored in the Vault by the Guid.</summary>
    /// <param name="guid">The Required, The Guid of The Vault Object Revision</param>
    /// <param name="options">Optional, A flags to indicate optional properties of The Vault Object Revision</param>
    VaultItemRevision GetItemRevisionByGuid(string guid, VaultRequestOptions options);

    /// <summary>
    /// Gets the instances of links among vault item revision objects that are stored in the Vault. The links are
    /// directional.
    /// </summary>
    /// <param name="filter">A filter for instances of links among vault item revision objects.</param>
    /// <param name="options">Optional, The options to indicate what is returned with the links.</param>
    IReadOnlyCollection<VaultItemRevisionLink> GetItemRevisionLinks(string filter, VaultRequestOptions options);

    /// <summary>Gets the download urls of the given images.</summary>
    IReadOnlyCollection<string> GetImageDownloadUrls(List<string> imageKeys);

    /// <summary>Raw search parts in vault.</summary>
    /// <param name="parameters">The specific search <see cref="VaultServiceProxy.ALU_RawSearchParams" />.</param>
    /// <returns> The <see cref="VaultServiceProxy.ALU_RawSearchResult" />.</returns>
    VaultServiceProxy.ALU_RawSearchResult ALU_RawSearchVault(VaultServiceProxy.ALU_RawSearchParams parameters);
  }
}
