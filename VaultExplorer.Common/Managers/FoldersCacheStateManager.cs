using System;
using System.Collections.Concurrent;

namespace VaultExplorer.Common.Managers.FolderCache
{
    /// <summary>Whether a folder's cached items are in step with the server.</summary>
    public sealed class FolderCacheState
    {
        public FolderCacheState(bool isSynced)
        {
            IsSynced = isSynced;
        }

        public bool IsSynced { get; }
    }

    /// <summary>
    /// The cache states of the folders the explorer shows, per vault and folder; a state only holds for the
    /// cache token it was set with (a cleared cache has a new token, so its folders read as not synced).
    /// </summary>
    public static class FoldersCacheStateManager
    {
        private static readonly ConcurrentDictionary<string, Tuple<object, FolderCacheState>> states =
            new ConcurrentDictionary<string, Tuple<object, FolderCacheState>>(StringComparer.OrdinalIgnoreCase);

        public static FolderCacheState GetState(string vaultGuid, string folderGuid, object token)
        {
            return states.TryGetValue(Key(vaultGuid, folderGuid), out var state) && Equals(state.Item1, token)
                ? state.Item2
                : new FolderCacheState(false);
        }

        public static void SetState(string vaultGuid, string folderGuid, object token, FolderCacheState state)
        {
            states[Key(vaultGuid, folderGuid)] = Tuple.Create(token, state);
        }

        private static string Key(string vaultGuid, string folderGuid) => vaultGuid + "|" + folderGuid;
    }
}
