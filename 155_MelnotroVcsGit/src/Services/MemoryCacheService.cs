/*
 * Caches values for ten seconds in a MemoryCache owned by each instance, with keys lower-cased so
 * lookups ignore case. Every failure is swallowed: reads return default(T) and writes are dropped.
 */
using System;
using System.Runtime.Caching;
using System.Diagnostics.CodeAnalysis;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;

namespace Melnotro.Vcs.Git.Services
{
    [SuppressMessage("Sonar", "CS1591:Missing XML comment for publicly visible type or member \"ColumnService\"", Justification = "Waiting for full access to the data with no sufficient code coverage")]
    public class MemoryCacheService : ICacheService
    {
        private readonly MemoryCache cache;

        public const int CachedItemExpiryInSec = 10;

        public MemoryCacheService()
        {
            // The random name gives each instance its own cache, so two services never share
            // entries.
            cache = new MemoryCache(Guid.NewGuid().ToString());
        }
        
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        [SuppressMessage("Sonar", "S2221", Justification = "cache misses are possible")]
        public T Get<T>(string key)
        {
            if (string.IsNullOrEmpty(key))
                return default(T);

            key = GetUnifiedKey(key);

            try
            {
                // A miss returns null. Casting null to a value type, or a stored value to the
                // wrong type, throws; either way the catch yields default(T).
                return (T)cache.Get(key);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public void Put<T>(string key, T entity)
        {
            if (string.IsNullOrEmpty(key))
                return;

            key = GetUnifiedKey(key);
            try
            {
                // Expiry is absolute: an item put at time t is gone by t plus 10 seconds, even if
                // it was read in between.
                var policy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTime.UtcNow.AddSeconds(CachedItemExpiryInSec)
                };

                // Set replaces any existing entry for the key and restarts its expiry.
                cache.Set(key, entity, policy);
            }
            catch (Exception)
            {
                //ignore problems with cache, because it's just cache
            }
        }

        private string GetUnifiedKey(string key)
        {
            return key.ToLower();
        }
    }
}
