using System;
using System.Collections.Concurrent;

namespace Melnotro.Sch.Base.Utils
{
    public class ClientUtils
    {
        /// <summary>
        /// Cache of host document kinds keyed by path, compared case-insensitively, so paths
        /// differing only in letter case share one entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> documentKinds =
            new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, bool> features =
            new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        private string folderSystem;
        private string folderDesignTemplates;
        private string folderSystemTemplates;

        public static ClientUtils Instance { get; } = new ClientUtils();

        public string GetDocumentKindFromDocumentPath(string documentPath)
        {
            // The host is asked only on a cache miss, on the main thread. Under a race GetOrAdd
            // may run the factory more than once, but only one result is stored.
            return documentKinds.GetOrAdd(documentPath, path =>
            {
                return ContextSwitcher.MainContextSync(() =>
                    DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(path));
            });
                
        }

        /// <summary>
        /// The cached answer is keyed by feature name alone. The defaultValue of the first call for
        /// a feature is the one that sticks for every later call.
        /// </summary>
        public bool SupportsUIFeature(string feature, bool defaultValue)
        {
            return features.GetOrAdd(feature, featureName =>
            {
                // With no client or no product info this yields false, not defaultValue, and that
                // false is cached for good.
                return ContextSwitcher.MainContextSync(() =>
                    DXP.GlobalVars.Client?.ProductInfo()?.SupportsUIFeature(featureName, defaultValue) ?? false);
            });
        }

        /// <summary>
        /// Fills all three folder fields once, from the main thread. A missing client API gives
        /// empty strings rather than null.
        /// </summary>
        private void InitSpecialFolders()
        {
            //not a big deal to init them multiple times, but we'll need them only once on initialization
            // The lock is taken on the main thread: a background thread holding it while it waits
            // for the main thread would deadlock with a main thread waiting for the lock.
            ContextSwitcher.MainContextSync(() =>
            {
                lock (Instance)
                {
                    // folderSystem is assigned last in this block, so a non-null value means the
                    // other two fields are already set.
                    if (folderSystem != null)
                    {
                        return;
                    }
                    folderSystemTemplates = DXP.GlobalVars.ClientApi?.SpecialFolder_MelnotroSystemTemplates() ?? string.Empty;
                    folderDesignTemplates = DXP.GlobalVars.ClientApi?.SpecialFolder_DesignTemplates() ?? string.Empty;
                    folderSystem = DXP.GlobalVars.ClientApi?.SpecialFolder_MelnotroSystem() ?? string.Empty;
                }
            });
        }

        /// <summary>
        /// The null check runs without the lock, and InitSpecialFolders checks again under the
        /// lock.
        /// </summary>
        public string SpecialFolder_MelnotroSystem()
        {
            if (folderSystem == null)
            {
                InitSpecialFolders();
            }
            return folderSystem;
        }

        public string SpecialFolder_DesignTemplates()
        {
            // folderSystem is checked here too because it is the field set last, so a non-null
            // value marks the whole initialisation as done.
            if (folderSystem == null)
            {
                InitSpecialFolders();
            }
            return folderDesignTemplates;
        }

        public string SpecialFolder_MelnotroSystemTemplates()
        {
            if (folderSystem == null)
            {
                InitSpecialFolders();
            }
            return folderSystemTemplates;
        }
    }
}
