/*
 * Wraps a private MemoryCache so that keys differing only in case, or in forward versus back
 * slashes, map to one entry, and each operation that touches the cache runs under one lock.
 * Entries expire one hour after they were last stored.
 */
using Melnotro.VersionControl.Contracts.Interfaces.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.IO;

namespace Melnotro.VersionControl.DomainServices.Cache
{
    public class ManagedMemoryCache<T> : IManagedCacheStorage<T> where T : ICacheObject
    {
        private readonly MemoryCache cache;
        private readonly object operationLock = new object();

        public ManagedMemoryCache()
        {
            // A unique name gives every instance its own MemoryCache.
            this.cache = new MemoryCache(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Returns false without storing for an empty key. The old entry is removed first because
        /// MemoryCache.Add does not replace an existing key, which also restarts the one-hour
        /// absolute expiry.
        /// </summary>
        public bool AddOrUpdate(T obj)
        {
            if (string.IsNullOrEmpty(obj.Key))
            {
                return false;
            }

            lock (operationLock)
            {
                string unifiedKey = GetUnifiedKey(obj.Key);
                cache.Remove(unifiedKey);
                return cache.Add(unifiedKey, obj, GetDefaultExpiryDate());
            }
            
        }

        public T Get(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return default(T);
            }

            lock (operationLock)
            {
                string unifiedKey = GetUnifiedKey(key);
                return (T)cache.Get(unifiedKey);
            }
        }

        public bool Remove(string key)
        {
            lock (operationLock)
            {
                string unifiedKey = GetUnifiedKey(key);
                return cache.Remove(unifiedKey) != null;
            }
        }

        public IReadOnlyCollection<string> RemoveAll(Func<string, bool> keyRemoveCriteria)
        {
            var removedKeys = new List<string>();

            lock (operationLock)
            {
                // Keys are collected into a list before removal so the cache is not changed while
                // it is being enumerated; only keys whose removal actually returned an entry are
                // reported.
                var outdatedCacheKeys = cache.Where(item => keyRemoveCriteria(GetUnifiedKey(item.Key))).Select(x => x.Key).ToList();
                removedKeys.AddRange(outdatedCacheKeys.Where(key => cache.Remove(GetUnifiedKey(key)) != null));
            }

            return removedKeys.AsReadOnly();
        }

        public IReadOnlyCollection<T> GetAll(Func<string, bool> keySearchCriteria)
        {
            List<T> result;

            lock (operationLock)
            {
                result = cache.Where(item => keySearchCriteria(GetUnifiedKey(item.Key))).Select(x => x.Value).Cast<T>().ToList();
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// On Windows, C:/Proj/Board.PcbDoc becomes c:\proj\board.pcbdoc.
        /// </summary>
        private string GetUnifiedKey(string key)
        {
            return key.ToLower()
                        .Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        private static DateTime GetDefaultExpiryDate()
        {
            return DateTime.Now.AddHours(1);
        }
    }
}
