/*
 * Holds one ExternalProjectCache per source project, keyed by the upper-cased project path so
 * lookups ignore letter case. Code outside the assembly reads the caches through a read-only view,
 * while adding, replacing and removing stay internal.
 */
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.ExternalData.Cache
{
    public class ExternalProjectCacheList
    {
        private readonly Dictionary<string, ExternalProjectCache> projects = new Dictionary<string, ExternalProjectCache>();

        /// <summary>For internal use.</summary>
        internal ExternalProjectCacheList()
        {
        }

        /// <summary>Gets the source projects cache.</summary>
        public IReadOnlyDictionary<string, ExternalProjectCache> Projects => projects;

        public string GetCacheKey(string sourceProject)
        {
            // Upper-cases with the invariant culture, for example proj.PrjPcb becomes PROJ.PRJPCB,
            // so paths differing only in case share one entry. A null path throws.
            return sourceProject.ToUpperInvariant();
        }

        private void InternalAdd(string cacheKey, ExternalProjectCache cache)
        {
            projects.Add(cacheKey, cache);
        }

        private void InternalRemove(string cacheKey)
        {
            projects.Remove(cacheKey);
        }

        internal void AddOrReplace(ExternalProjectCache cache)
        {
            var cacheKey = GetCacheKey(cache.SourceProject);

            // Removing first turns a duplicate key into a replacement; Dictionary.Remove ignores a
            // missing key.
            InternalRemove(cacheKey);
            InternalAdd(cacheKey, cache);
        }

        internal ExternalProjectCache Add(string sourceProject)
        {
            var cache = new ExternalProjectCache(sourceProject);

            // Keyed by the new cache's SourceProject; a key already present makes Dictionary.Add
            // throw ArgumentException.
            var cacheKey = GetCacheKey(cache.SourceProject);
            InternalAdd(cacheKey, cache);

            return cache;
        }

        internal void Remove(string sourceProject)
        {
            var cacheKey = GetCacheKey(sourceProject);
            InternalRemove(cacheKey);
        }

        internal void Clear()
        {
            projects.Clear();
        }

        internal ExternalProjectCache Find(string sourceProject)
        {
            var cacheKey = GetCacheKey(sourceProject);
            ExternalProjectCache result;
            // A missing key yields null rather than an exception.
            return projects.TryGetValue(cacheKey, out result) ? result : null;
        }
    }
}
