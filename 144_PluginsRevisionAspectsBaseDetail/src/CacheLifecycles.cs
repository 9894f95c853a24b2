using System;
using System.Collections.Generic;
using Plugins.RevisionAspects.BaseDetails.Wpf.Common.CustomEventArgs;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Common.CustomEventArgs
{
    public class StatesLoadedEventArgs : EventArgs
    {
        public StatesLoadedEventArgs(string vaultGUID, bool success)
        {
            VaultGUID = vaultGUID;
            Success = success;
        }

        public string VaultGUID { get; }

        public bool Success { get; }
    }
}

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Common
{
    /// <summary>
    /// The life cycle states of the connected vaults by GUID, read once per vault; OnLoadFinished
    /// tells when a vault's states have arrived (or could not be read).
    /// </summary>
    public sealed class CacheLifecycles
    {
        private readonly Dictionary<string, IULB_LifeCycleState> states = new Dictionary<string, IULB_LifeCycleState>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> loadedVaults = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static CacheLifecycles Instance { get; } = new CacheLifecycles();

        public event EventHandler<StatesLoadedEventArgs> OnLoadFinished;

        /// <summary>A copy of the states read so far.</summary>
        public IDictionary<string, IULB_LifeCycleState> LifeCycles
        {
            get
            {
                lock (states)
                {
                    return new Dictionary<string, IULB_LifeCycleState>(states, StringComparer.OrdinalIgnoreCase);
                }
            }
        }

        public bool ContainsVaultStates(string vaultGUID)
        {
            lock (states)
            {
                return loadedVaults.Contains(vaultGUID ?? string.Empty);
            }
        }

        public void LoadStatesForVault(string vaultGUID)
        {
            var vault = VaultManager.Instance.GetVault(vaultGUID);
            if (vault == null)
            {
                OnLoadFinished?.Invoke(this, new StatesLoadedEventArgs(vaultGUID, false));
                return;
            }
            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += (sender, e) =>
            {
                var result = e.Result as Rt_EDMS.IULB_LifeCycleStatesResult;
                var success = result?.GetResult()?.GetSuccess() ?? false;
                if (success)
                {
                    lock (states)
                    {
                        foreach (var state in result.GetLifeCycleStates().AsEnumerable<IULB_LifeCycleState>())
                        {
                            states[state.GetGUID()] = state;
                        }
                        loadedVaults.Add(vaultGUID);
                    }
                }
                else
                {
                    Logger.Debug("Life cycle states of vault " + vaultGUID + " not read: " + result?.GetResult()?.GetMessage());
                }
                OnLoadFinished?.Invoke(this, new StatesLoadedEventArgs(vaultGUID, success));
            };
            vault.GetAllLifeCycleStates(new Rt_EDMS.TEDMS_VaultFlags(), callback, vault.CreateAsyncContext());
        }
    }
}
