/*
 * Keeps a thread-safe set of virtual search sources keyed by UniqueId and reconciles it with the
 * real sources each time they are requested. Sources are added or replaced by id, removed by id,
 * and have their caches cleared on demand. Wrapper sources are rebuilt against the current version
 * of the source they wrap.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.ClientWrapper.SearchSource;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    internal sealed class VirtualSearchSourceProvider : IVirtualSearchSourceProvider
    {
        private readonly ConcurrentDictionary<string, ISearchSource> sourcesById;

        public VirtualSearchSourceProvider()
        {
            sourcesById = new ConcurrentDictionary<string, ISearchSource>();
        }
        public IEnumerable<ISearchSource> GetSearchSources(List<ISearchSource> realSources)
        {
            // ConcurrentDictionary.Values returns a snapshot, so the loop below still sees every
            // entry after the dictionary is cleared.
            var virtuals = sourcesById.Values;
            var newVirtuals = new List<ISearchSource>();
            // Distinct real and virtual sources must not share a UniqueId, since ToDictionary
            // throws on a duplicate key.
            var actualSources = realSources.Union(virtuals).ToDictionary(x => x.UniqueId);

            foreach (var item in virtuals)
            {
                if (item is ISearchSourceWrapper wrapper)
                {
                    // A wrapper survives only if its origin is still found and is not the wrapper
                    // itself; a wrapper whose origin id is gone from both lists is dropped.
                    if (actualSources.TryGetValue(wrapper.OriginSourceUniqueId, out var actualSourceForWrapper)
                        && actualSourceForWrapper.UniqueId != wrapper.UniqueId)
                    {
                        newVirtuals.Add(wrapper.Recreate(actualSourceForWrapper));
                    }
                }
                else
                {
                    newVirtuals.Add(item);
                }
            }

            sourcesById.Clear();
            foreach (var item in newVirtuals)
            {
                sourcesById.TryAdd(item.UniqueId, item);
            }

            return sourcesById.Values;
        }

        public void AddOrReplaceSource(ISearchSource source)
        {
            // The last call for a given UniqueId wins.
            sourcesById.AddOrUpdate(source.UniqueId, key => source, (key, _) => source);
        }

        public void Remove(string uniqueId)
        {
            sourcesById.TryRemove(uniqueId, out var _);
        }

        public void ClearMemoryCache(bool refreshData)
        {
            foreach (var item in sourcesById.Values)
            {
                if (item is ICacheableSearchSource cacheableSource)
                {
                    cacheableSource.ClearCache();
                }
            }
        }
    }
}
