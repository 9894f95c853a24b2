namespace Melnotro.Edp.SupplyChain.Afs
{
  using System.Collections.Generic;
  using Melnotro.Edp.SupplyChain.Afs.Wrappers;

  /// <summary>
  /// Represents vault that we are able to interact via provided clients.
  /// Currently there are two point of interactions: per-vault <see cref="VaultClient"/> and once per vaults-manager <see cref="PartCatalogClient"/>.
  /// </summary>
  public interface IVaultItem
  {
    /// <summary>Gets the vault client.</summary>
    IVaultClient VaultClient { get; }

    /// <summary>Gets part catalog client to make a search</summary>
    IPartCatalogClient PartCatalogClient { get; }

    /// <summary>Gets the login session handle.</summary>
    string SessionId { get; }

    /// <summary>Gets the name to display in the UI.</summary>
    string Name { get; }

    /// <summary>Gets the set of available features</summary>
    ISet<VaultFeature> Features { get; }

    /// <summary>Gets a value indicating whether current vault is provided by Melnotro Enterprise Server.</summary>
    /// <remarks>
    /// Any vault instance, who is not from Enterprise Server, is returned by Cloud Operator.
    /// </remarks>
    /// <value><c>true</c> if this instance is enterprise; otherwise, <c>false</c>.</value>
    bool IsEnterpriseVault { get; }
  }
}
