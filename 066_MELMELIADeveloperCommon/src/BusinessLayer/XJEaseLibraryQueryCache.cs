/*
 * Caches part-number search results from the library for each search string, and queries the
 * library only when a string has no stored result. Each lookup stamps its entry with an increasing
 * access counter. Once the cache exceeds its size plus a margin, only the most recently accessed
 * entries, up to the size, are kept.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Library;

namespace MELMELIA.DeveloperCommon.BusinessLayer;

public class XJEaseLibraryQueryCache
{
    private class CacheResult
    {
        public List<LibraryQueryResult> Results { get; } = new();

        public int LastAccessId { get; private set; } = -1;

        public void Add(LibraryQueryResult result)
        {
            Results.Add(result);
        }

        public IEnumerable<LibraryFile>? Query(int accessId)
        {
            // Stamps this entry with the caller's access id so ShrinkCache can rank entries by
            // recency. Only the first stored result is returned, or null when none is stored yet.
            LastAccessId = accessId++;

            return Results.FirstOrDefault()?.Results;
        }
    }

    private class LibraryQueryResult
    {
        public List<LibraryFile> Results { get; }

        public LibraryQueryResult(List<LibraryFile> results)
        {
            Results = results;
        }
    }

    private readonly Dictionary<string, CacheResult> m_cache = new();
    private readonly IXJEaseLibrary m_controller;
    private int m_accessId;
    private readonly int m_cacheSize;

    private const int CacheShrinkMargin = 50;

    public XJEaseLibraryQueryCache(IXJEaseLibrary controller, int cacheSize)
    {
        m_controller = controller;
        m_cacheSize = cacheSize;
    }

    public IEnumerable<LibraryFile> SearchByPartNumber(string search)
    {
        // With a size of 100, the cache grows to 151 entries before being cut back to its 100 most
        // recently accessed entries.
        if (m_cache.Count > m_cacheSize + CacheShrinkMargin)
        {
            ShrinkCache();
        }

        if (!m_cache.TryGetValue(search, out var cacheResult))
        {
            cacheResult = new CacheResult();
            m_cache.Add(search, cacheResult);
        }

        var cachedResult = cacheResult.Query(m_accessId++);
        // With no controller, a miss returns an empty sequence and leaves the entry empty, so
        // later calls try again.
        if (cachedResult == null && m_controller != null)
        {
            var result = new LibraryQueryResult(m_controller.SearchByPartNumber(search).ToList());
            cacheResult.Add(result);

            cachedResult = result.Results;
        }

        return cachedResult ?? Enumerable.Empty<LibraryFile>();
    }

    private void ShrinkCache()
    {
        var withIndex = m_cache.Select(
            x => { var i = x; return new { AccessIndex = i.Value.LastAccessId, KeyValuePair = x }; });

        // The highest stamps are the most recent, so Take keeps the newest m_cacheSize entries.
        // ToList fixes that selection before Clear empties the dictionary it reads from.
        var oldResults = withIndex.OrderByDescending(x => x.AccessIndex).Take(m_cacheSize).ToList();
        m_cache.Clear();
        foreach (var search in oldResults)
        {
            m_cache.Add(search.KeyValuePair.Key, search.KeyValuePair.Value);
        }
    }
}
