namespace Melnotro.Edp.SupplyChain.Afs
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading.Tasks;
  using Melnotro.Edp.Classes;
  using Melnotro.Edp.SupplyChain.Contracts;
  using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
  using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;

  /// <summary>Represents a storage of available vaults in Melnotro Portal and Enterprise Server</summary>
  public sealed class VaultsManager : IVaultsStorage, IVaultsManager
  {
    /// <summary>
    /// Keyed by vault id and filled only by RefreshEnterpriseVaults, which clears it first, so it
    /// holds at most the one enabled, logged-in vault whose GUID matches the active enterprise
    /// vault.
    /// </summary>
    private readonly IDictionary<VaultId, IVaultItem> enterpriseVaults;

    /// <summary>
    /// Null whenever portal connection is not allowed or the cloud vault is not connected;
    /// ContentVaultId reports null in that case.
    /// </summary>
    private IVaultItem contentVault;

    /// <summary>Initializes a new instance of the <see cref="VaultsManager"/> class.</summary>
    public VaultsManager()
    {
      this.enterpriseVaults = new System.Collections.Concurrent.ConcurrentDictionary<VaultId, IVaultItem>();
    }

    /// <summary>Gets live session id.</summary>
    public string LiveSessionId { get; private set; }

    /// <summary>Gets the vault that corresponds to the given operator.</summary>
    /// <param name="id">The <see cref="VaultId"/>.</param>
    /// <returns>The <see cref="IVaultItem"/>.</returns>
    public IVaultItem GetVault(VaultId id)
    {
      // The content vault is held apart from the dictionary, so a content vault id never looks
      // there.
      if (id.IsContentVault)
      {
        return this.contentVault;
      }
      else
      {
        return this.enterpriseVaults.TryGetValue(id, out IVaultItem result)
          ? result
          : null;
      }
    }

    /// <summary>Gets the currently active Enterprise vault.</summary>
    /// <returns>The <see cref="IVaultItem"/>.</returns>
    public IVaultItem GetActiveEnterpriseVault()
    {
      // Null when no enterprise vault was stored on the last refresh, and then no lookup is made.
      VaultId vault = this.GetActiveEnterpriseVaultId();
      return vault != null ? this.GetVault(vault) : null;
    }

    /// <summary>Gets the Id of the content vault, if it is available.</summary>
    public VaultId ContentVaultId => this.contentVault != null
      ? VaultId.ContentVault
      : null;

    /// <inheritdoc />
    public VaultId GetActiveEnterpriseVaultId()
    {
      // FirstOrDefault gives null on an empty dictionary; with at most one stored entry the
      // unordered enumeration does not change the result.
      return this.enterpriseVaults
        .Where(pair => pair.Value.IsEnterpriseVault)
        .Select(pair => pair.Key)
        .FirstOrDefault();
    }

    /// <inheritdoc />
    public async Task OnVaultsUpdatedAsync()
    {
      // The content vault is refreshed before the enterprise vaults, and the enterprise refresh
      // starts only after the first await completes.
      await this.RefreshContentVault().ConfigureAwait(true);
      await this.RefreshEnterpriseVaults().ConfigureAwait(false);
    }

    /// <summary>Updates logged session id.</summary>
    /// <param name="isConnected">Identifies if the connection state that requires session id refresh.</param>
    public void OnPortalConnectionUpdated(bool isConnected)
    {
      // When connection is disallowed the id is cleared without raising LiveSessionUpdated, so
      // subscribers are not told of this change.
      if (!MelnotroPortalConnectionOptions.IsConnectionAllowed())
      {
        this.LiveSessionId = null;
        return;
      }

      string oldLiveSessionId = this.LiveSessionId;
      // Null when disconnected or when the portal object is missing; both count as no session.
      string newLiveSessionId = isConnected ? DXP.GlobalVars.Client.GetDXPMelnotroPortal()?.PortalSessionHandle() : null;
      // The event fires only on a real change, for example null to a handle on connect or a handle
      // to null on disconnect.
      if (oldLiveSessionId != newLiveSessionId)
      {
        LiveSessionUpdated?.Invoke(this, new LiveSessionUpdatedEventArgs(oldLiveSessionId, newLiveSessionId));
      }

      // The new id is stored only after handlers run, so during the event LiveSessionId still
      // holds the old value.
      this.LiveSessionId = newLiveSessionId;
    }

    /// <summary>
    /// Is raised when a session id is changed. It can be Portal connect/disconnect or after user has logged into Enterprise in the Desktop or web.
    /// </summary>
    public event EventHandler<LiveSessionUpdatedEventArgs> LiveSessionUpdated;

    private static class MelnotroPortalConnectionOptions
    {
      private const string MelnotroPortalServerName = "MelnotroPortal";
      private const string MelnotroPortalOptionsSectionName = "General";
      private const string MelnotroPortalOptionsSettingConnectWithMelnotro = "ConnectWithMelnotro";
      private const string MelnotroPortalConnectionDisabledValue = "DoNotConnect";

      private static RT_ClientServerInterface.IOptionsReader MelnotroPortalOptionsReader
        => DXP.Utils.ServerOptionsReader(MelnotroPortalServerName);

      private static INetworkActivityMonitor NetworkActivityMonitor
        => SupplyChainEntry.Instance.NetworkActivityMonitor;

      /// <summary>
      /// Network preferences are checked first; the option string is read only when the portal
      /// network area is allowed.
      /// </summary>
      public static bool IsConnectionAllowed()
      {
        if (!NetworkActivityMonitor.IsAllowedInPreferences(NetworkArea.Portal, true))
        {
          return false;
        }

        string value = MelnotroPortalOptionsReader?.ReadString(
          MelnotroPortalOptionsSectionName,
          MelnotroPortalOptionsSettingConnectWithMelnotro,
          string.Empty);

        // A missing reader gives null, which is not the disabled value, so connection then counts
        // as allowed.
        return value != MelnotroPortalConnectionDisabledValue;
      }
    }

    /// <summary>Refreshes vault of cloud operator</summary>
    /// <returns>The <see cref="Task" />.</returns>
    private async Task RefreshContentVault()
    {
      if (!MelnotroPortalConnectionOptions.IsConnectionAllowed())
      {
        this.contentVault = null;
        return;
      }

      VaultConnectionResult contentVaultResult = VaultExtensions.GetCloudVaultConnectionResult();
      this.contentVault = contentVaultResult.IsConnected
        ? await EdmsVaultClientProvider.CreateAsync(contentVaultResult.Vault, isEnterpriseVault: false).ConfigureAwait(false)
        : null;
    }

    /// <summary>Refreshes vaults from Enterprise provider</summary>
    /// <returns>The <see cref="Task" />.</returns>
    private async Task RefreshEnterpriseVaults()
    {
      // Clearing first means a vault that was logged out or disabled since the last refresh is
      // dropped.
      this.enterpriseVaults.Clear();

      var vaultManager = EDP.Utils.GetVaultManager();
      int vaultsCount = vaultManager.GetInstalledVaultCount();
      string activeVaultGuid = EDP.Utils.GetDXPServerManager().GetEnterpriseVault()?.GetVaultGUID();
      for (int i = 0; i < vaultsCount; i++)
      {
        Rt_EDMS.IEDMS_Vault vault = vaultManager.GetInstalledVault(i);
        // Skips null entries as well as disabled vaults.
        if (vault?.GetEnabled() != true)
        {
          continue;
        }

        string vaultGuid = vault.GetVaultGUID();
        if (string.IsNullOrEmpty(vaultGuid) || string.Equals(vaultGuid, "B7D15EC3-160A-466F-A46C-7801FE6295A7", StringComparison.OrdinalIgnoreCase))
        {
          continue;
        }

        // A vault without a session handle is not logged in and gets no client.
        if (string.IsNullOrEmpty(vault.GetSessionHandle()))
        {
          continue;
        }

        var vaultGlobalId = VaultId.FromGuid(vaultGuid);
        // Only the vault whose GUID matches the server manager's active vault, compared without
        // case, is kept; if there is no active vault every one is skipped.
        if (!vaultGuid.Equals(activeVaultGuid, StringComparison.InvariantCultureIgnoreCase))
        {
          continue;
        }

        this.enterpriseVaults[vaultGlobalId] = await EdmsVaultClientProvider.CreateAsync(vault, isEnterpriseVault: true).ConfigureAwait(true);
      }
    }
  }
}
