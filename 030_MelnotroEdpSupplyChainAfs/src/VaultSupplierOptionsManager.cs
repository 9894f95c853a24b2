/*
 * Caches supplier option strings from the active enterprise vault's part catalog, keyed by
 * supplier GUID and guarded by a reader-writer lock. TryGetOptions reads the cache first, and on a
 * miss it loads from the server under the write lock. ResetCache clears the cache so the next
 * lookup reloads it. A failed or empty load stores nothing, so later calls try the server again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melnotro.Edp.SupplyChain.Afs.Wrappers;
using Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;

namespace Melnotro.Edp.SupplyChain.Afs
{
    public static class VaultSupplierOptionsManager
    {
        private static readonly ReaderWriterLockSlim Locker = new ReaderWriterLockSlim();
        private static SupplierOptionsSet cachedOptionsSet;

        public static bool TryGetOptions(string supplierName, out string options)
        {
            options = null;
            // Concurrent cache misses each load in turn under the write lock, and the last load
            // replaces the cached set.
            var optionsSet = TryGetOptionsFromCache() ?? TryLoadOptionsFromServer();
            if (optionsSet == null)
                return false;

            // Supplier names match ignoring case, and the first matching supplier wins.
            var supplierInfo = optionsSet.SuppliersInfo.FirstOrDefault(item => supplierName.Equals(item.Name, StringComparison.OrdinalIgnoreCase));
            if (supplierInfo == null)
                return false;

            // Returns true only when the supplier's GUID has an entry with non-empty options text.
            return optionsSet.SuppliersOptions.TryGetValue(supplierInfo.Guid, out options) && !string.IsNullOrEmpty(options);
        }

        public static void ResetCache()
        {
            Locker.EnterWriteLock();

            try
            {
                cachedOptionsSet = null;
            }
            finally
            {
                Locker.ExitWriteLock();
            }
        }

        private static SupplierOptionsSet TryGetOptionsFromCache()
        {
            Locker.EnterReadLock();

            try
            {
                return cachedOptionsSet;
            }
            finally
            {
                Locker.ExitReadLock();
            }
        }

        private static SupplierOptionsSet TryLoadOptionsFromServer()
        {
            var vault = Config.Vaults.GetActiveEnterpriseVault();
            // Without a catalog client or a session there is nothing to query, and the cache is
            // left untouched.
            if (vault?.PartCatalogClient == null || string.IsNullOrEmpty(vault.SessionId))
                return null;

            Locker.EnterWriteLock();

            try
            {
                var suppliersInfo = vault.PartCatalogClient.GetActiveSuppliers().ToList();
                // An empty supplier list returns null without caching, so the next call asks the
                // server again.
                if (suppliersInfo.Count == 0)
                    return null;

                var suppliersOptionsCollection = vault.PartCatalogClient.GetPartSourceOptions();
                // Only the first options entry for each part source GUID is kept, and the
                // resulting dictionary looks keys up ignoring case.
                var suppliersOptions = suppliersOptionsCollection.GroupBy(item => item.PartSourceGuid)
                    .Select(item => item.First())
                    .ToDictionary(item => item.PartSourceGuid, item => item.Data, StringComparer.OrdinalIgnoreCase);
                cachedOptionsSet = new SupplierOptionsSet(suppliersInfo, suppliersOptions);
                return cachedOptionsSet;
            }
            catch (Exception)
            {
                // Any server or mapping error is reported as no options, and the cache keeps
                // whatever it held before.
                return null;
            }
            finally
            {
                Locker.ExitWriteLock();
            }
        }

        /// <summary>
        /// Pairs the active supplier list with the options text for each supplier GUID, so both are
        /// replaced together.
        /// </summary>
        internal class SupplierOptionsSet
        {
            public IList<PartSource> SuppliersInfo { get; }
            public IDictionary<string, string> SuppliersOptions { get; }

            public SupplierOptionsSet(IList<PartSource> suppliersInfo, IDictionary<string, string> suppliersOptions)
            {
                SuppliersInfo = suppliersInfo;
                SuppliersOptions = suppliersOptions;
            }
        }
    }
}
