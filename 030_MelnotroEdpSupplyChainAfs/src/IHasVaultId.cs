namespace Melnotro.Edp.SupplyChain.Afs
{
  using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;

  /// <summary>Defines generic id property.</summary>
  public interface IHasVaultId
  {
    /// <summary>Gets the id of the vault.</summary>
    VaultId VaultId { get; }
  }
}
