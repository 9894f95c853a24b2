/*
 * Lock-guarded store of unique id mapping batches, each tagged with a project version and a unique
 * id path. Producers append batches, and TakeUniqueIdMappings removes and returns every entry up
 * to a given version, grouped by path case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;

namespace Melnotro.Sch.Compilation.Compiler.PluginsUtils
{
    public class CompilerPluginsDataStorage
    {
        private readonly object syncObject = new object();
        /// <summary>
        /// Kept in insertion order; entries whose version is newer than a take request stay here
        /// for a later call.
        /// </summary>
        private readonly List<(int projectVersion, string uniqueIdPath, IReadOnlyList<UniqueIdMappingInfo> uniqueIdMappings)> uniqueIdMappings = new();

        public void AddUniqueIdMappings(IEnumerable<(int projectVersion, string uniqueIdPath, IReadOnlyList<UniqueIdMappingInfo> uniqueIdMappings)> uniqueIdMappingsToAdd)
        {
            lock (syncObject)
            {
                uniqueIdMappings.AddRange(uniqueIdMappingsToAdd);
            }
        }

        public IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> TakeUniqueIdMappings(int maxProjectVersion)
        {
            lock (syncObject)
            {
                if (uniqueIdMappings.Count == 0)
                {
                    // Returns a shared empty instance instead of allocating one per call.
                    return EmptyUniqueIdMappingsMap;
                }

                var uniqueIdMappingsMap = new Dictionary<string, IReadOnlyList<UniqueIdMappingInfo>>(StringComparer.OrdinalIgnoreCase);

                // Walking backwards lets RemoveAt run safely during the loop. Prepending earlier
                // entries with Concat keeps the insertion order for each path: batches A then B
                // for the same path come out as A followed by B.
                for (int i = uniqueIdMappings.Count - 1; i >= 0; i--)
                {
                    var (projectVersion, uniqueIdPath, mappingInfos) = uniqueIdMappings[i];

                    // Entries newer than maxProjectVersion are neither returned nor removed.
                    if (projectVersion <= maxProjectVersion)
                    {
                        if (uniqueIdMappingsMap.TryGetValue(uniqueIdPath, out var existedMappings))
                        {
                            uniqueIdMappingsMap[uniqueIdPath] = mappingInfos.Concat(existedMappings).ToList();
                        }
                        else
                        {
                            uniqueIdMappingsMap.Add(uniqueIdPath, mappingInfos);
                        }
                        uniqueIdMappings.RemoveAt(i);
                    }
                }

                return uniqueIdMappingsMap;
            }
        }

        private static readonly IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> EmptyUniqueIdMappingsMap
            = new Dictionary<string, IReadOnlyList<UniqueIdMappingInfo>>(StringComparer.OrdinalIgnoreCase);
    }
}
