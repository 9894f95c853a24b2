namespace Melnotro.Edp.SupplyChain.Afs
{
  using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;

  /// <summary>Defines nature of the vaults storage</summary>
  public interface IVaultsManager
  {
    /// <summary>
    /// Gets live session id.
    /// Available only when Melnotro Portal is used. It means that there is a logged user or shared enterprise guest credentials.
    /// It should not be null when <see cref="VaultsManager.LiveSessionUpdated"/> handler fires after a successful connection.
    /// </summary>
    /// <remarks>
    /// This is simply a "session handle" unique id given by the portal once the client is connected. The general purpose of the live session id is that Melnotro Designer gets a unique identifier regarding the portal connection.
    /// This is used to ensure that the session that was established, is up to date.
    /// </remarks>
    string LiveSessionId { get; }

    /// <summary>Gets <see cref="IVaultItem"/> by <see cref="VaultId"/>.</summary>
    /// <param name="id">The <see cref="VaultId"/>.</param>
    /// <returns>The <see cref="IVaultItem"/>.</returns>
    IVaultItem GetVault(VaultId id);

    /// <summary>Gets the currently active Enterprise vault.</summary>
    /// <returns>The <see cref="IVaultItem"/>.</returns>
    IVaultItem GetActiveEnterpriseVault();
  }
}
