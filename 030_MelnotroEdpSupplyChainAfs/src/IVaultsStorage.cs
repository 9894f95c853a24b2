namespace Melnotro.Edp.SupplyChain.Afs
{
  using System;
  using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;

  /// <summary>The connected vaults as the supply chain keeps them, and the live session of the portal.</summary>
  public interface IVaultsStorage : IVaultsUpdater
  {
    VaultId ContentVaultId { get; }

    VaultId GetActiveEnterpriseVaultId();

    void OnPortalConnectionUpdated(bool isConnected);

    event EventHandler<LiveSessionUpdatedEventArgs> LiveSessionUpdated;
  }
}
