/*
 * Watches for a connection to the first visible installed vault of the matching type.
 * CheckConnection starts a background loop that polls the vault once a second until a check
 * succeeds or the watcher is disposed. On success it sets the connected flag and raises
 * VaultConnectionStateChanged on the main context. Dispose cancels the loop and releases the vault
 * through ComObjectReleaser.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Interfaces;
using Rt_EDMS;

namespace Melnotro.Sch.Core.Utils
{
    public class VaultConnectionWatcher : IVaultConnectionWatcher, IDisposable
    {
        private readonly CancellationTokenSource tokenSource = new CancellationTokenSource();
        private IEDMS_Vault vault;
        /// <summary>
        /// Only the polling loop assigns this, and only ever to true, so IsConnected reports false
        /// until the first successful check.
        /// </summary>
        private bool isConnected;

        public event Action<bool> VaultConnectionStateChanged;

        /// <summary>
        /// Returns at once. When no matching vault is found, no polling starts and the flag stays
        /// false.
        /// </summary>
        public void CheckConnection()
        {
            vault = GetVault();
            if (vault != null)
            {
                var token = tokenSource.Token;
                var connectionFlags = new TEDMS_VaultFlags(new[] { default(TEDMS_VaultFlag) });
                Task.Factory.StartNew(() =>
                {
                    while (true)
                    {
                        // Cancellation is checked only here, at the top of each pass, so a check
                        // or one-second sleep already under way finishes first.
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        // The wrapper is disposed after every attempt, whether it succeeded or
                        // not, before the next pass.
                        using (var result = new ComWrapperExt<IEDM_AsyncSimpleResult>(vault.CheckConnection(connectionFlags, null, null), vault))
                        {
                            if (result.Value != null && result.Value.GetResult().GetSuccess())
                            {
                                isConnected = true;
                                NotifyConnectionStateChanged();
                                break;
                            }
                        }

                        Thread.Sleep(1000);
                    }
                }, token);
            }
        }

        public bool IsConnected()
        {
            return isConnected;
        }

        public void Dispose()
        {
            tokenSource?.Cancel();
            tokenSource?.Dispose();
            if (vault != null)
            {
                ComObjectReleaser.ReleaseComObject(vault);
                vault = null;
            }
        }

        private IEDMS_Vault GetVault()
        {
            IEDMS_VaultManager vaultManager = IoCProvider.Resolve<IEDMS_VaultManager>();
            if (vaultManager != null)
            {
                for (int i = 0; i < vaultManager.GetInstalledVaultCount(); i++)
                {
                    IEDMS_Vault vault = vaultManager.GetInstalledVault(i);
                    // Type IDs are compared ignoring case, and hidden vaults are passed over.
                    if (string.Equals(vault.GetVaultTypeID(), "MelnotroVault", StringComparison.OrdinalIgnoreCase)
                        && !vault.GetIsHidden())
                    {
                        return vault;
                    }
                }
            }

            return null;
        }

        private void NotifyConnectionStateChanged()
        {
            // Handlers run on the main context rather than on the polling thread.
            ContextSwitcher.MainContextSync(() => { VaultConnectionStateChanged?.Invoke(isConnected); });
        }
    }
}
