using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using Plugins.RevisionAspects.BaseDetails.Wpf.Common;
using Plugins.RevisionAspects.BaseDetails.Wpf.Common.CustomEventArgs;

namespace VaultExplorer.Common.Interfaces.Services
{
    public interface ILifeCyclesProviderService
    {
        /// <summary>The life cycle states of the vault; reload asks the vault again even when they are cached.</summary>
        Task<IEnumerable<IULB_LifeCycleState>> GetAllLifeCyclesAsync(string vaultGUID, bool reload);
    }

    public interface IFileSystemService
    {
        bool FileExists(string path);
    }
}

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Children
{
    using VaultExplorer.Common.Interfaces.Services;

    /// <summary>The life cycle states of the vaults, read once per vault into the shared cache.</summary>
    [Export(typeof(ILifeCyclesProviderService))]
    internal sealed class LifeCyclesProviderService : ILifeCyclesProviderService
    {
        public async Task<IEnumerable<IULB_LifeCycleState>> GetAllLifeCyclesAsync(string vaultGUID, bool reload)
        {
            var cache = CacheLifecycles.Instance;
            if (reload || !cache.ContainsVaultStates(vaultGUID))
            {
                var loaded = new TaskCompletionSource<bool>();
                EventHandler<StatesLoadedEventArgs> handler = (s, e) =>
                {
                    if (string.Equals(e.VaultGUID, vaultGUID, StringComparison.OrdinalIgnoreCase))
                    {
                        loaded.TrySetResult(e.Success);
                    }
                };
                cache.OnLoadFinished += handler;
                try
                {
                    cache.LoadStatesForVault(vaultGUID);
                    await loaded.Task.ConfigureAwait(false);
                }
                finally
                {
                    cache.OnLoadFinished -= handler;
                }
            }
            return cache.LifeCycles.Values.ToList();
        }
    }

    [Export(typeof(IFileSystemService))]
    internal sealed class FileSystemService : IFileSystemService
    {
        public bool FileExists(string path) => System.IO.File.Exists(path);
    }
}
