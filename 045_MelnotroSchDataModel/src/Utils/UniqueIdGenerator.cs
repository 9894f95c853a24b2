using System;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Interfaces;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel
{
    /// <summary>
    /// Issues eight-letter unique ids. While excluding is enabled, ids already seen are kept in an
    /// exclusion set and never issued again; sch handles map to the unique ids issued for them.
    /// </summary>
    public class UniqueIdGenerator : IUniqueIdGenerator
    {
        private const int UniqueIdLength = 8;

        private readonly object sync = new object();
        private readonly Random random = new Random();
        private readonly HashSet<string> excluded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> handleToUniqueId = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private bool excludingEnabled = true;

        public UniqueIdGenerator()
        {
        }

        public UniqueIdGenerator(Dictionary<string, string> uniqueIdsMappings)
        {
            foreach (var mapping in uniqueIdsMappings)
            {
                handleToUniqueId[mapping.Key] = mapping.Value;
            }
        }

        public string ProjectFilePath { get; set; }

        public string GenerateUniqueId()
        {
            lock (sync)
            {
                var chars = new char[UniqueIdLength];
                string id;
                do
                {
                    for (int i = 0; i < chars.Length; i++)
                    {
                        chars[i] = (char)('A' + random.Next(26));
                    }
                    id = new string(chars);
                }
                while (excluded.Contains(id));
                excluded.Add(id);
                return id;
            }
        }

        /// <summary>
        /// An empty id, or one already taken while excluding, must be regenerated: the id mapped to
        /// the object's sch handle is reused when still free, else a new one is issued and mapped.
        /// </summary>
        public bool IsRegenerationOfUniqueIdRequired(string uniqueId, string schHandle, ISchDataObject dataObject, out string newUniqueId, out bool wasNewMappingAdded)
        {
            lock (sync)
            {
                wasNewMappingAdded = false;
                newUniqueId = uniqueId;
                if (!string.IsNullOrEmpty(uniqueId) && (!excludingEnabled || excluded.Add(uniqueId)))
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(schHandle) && handleToUniqueId.TryGetValue(schHandle, out var mapped)
                    && !string.Equals(mapped, uniqueId, StringComparison.OrdinalIgnoreCase) && excluded.Add(mapped))
                {
                    newUniqueId = mapped;
                    return true;
                }

                newUniqueId = GenerateUniqueId();
                if (!string.IsNullOrEmpty(schHandle))
                {
                    handleToUniqueId[schHandle] = newUniqueId;
                    wasNewMappingAdded = true;
                }
                return true;
            }
        }

        public void ExcludeUniqueIds(IEnumerable<string> uniqueIds)
        {
            lock (sync)
            {
                foreach (var id in uniqueIds)
                {
                    ExcludeUniqueId(id);
                }
            }
        }

        public void ExcludeUniqueId(string uniqueId)
        {
            lock (sync)
            {
                if (!string.IsNullOrEmpty(uniqueId))
                {
                    excluded.Add(uniqueId);
                }
            }
        }

        /// <summary>Ends a loading pass: the ids seen in it are no longer held back.</summary>
        public void ProcessEnd()
        {
            lock (sync)
            {
                excluded.Clear();
            }
        }

        public void EnableUniqueIdsExcluding()
        {
            lock (sync)
            {
                excludingEnabled = true;
            }
        }

        public void DisableUniqueIdsExcluding()
        {
            lock (sync)
            {
                excludingEnabled = false;
            }
        }

        public void ExcludeUniqueIdMapping(string schHandle)
        {
            lock (sync)
            {
                handleToUniqueId.Remove(schHandle);
            }
        }

        public void AddOrSetUniqueIdMapping(string schHandle, string uniqueIdMapping)
        {
            lock (sync)
            {
                handleToUniqueId[schHandle] = uniqueIdMapping;
            }
        }

        public bool TryGetSchHandleByUniqueIdMapping(string uniqueIdMapping, out string schHandle)
        {
            lock (sync)
            {
                foreach (var pair in handleToUniqueId)
                {
                    if (string.Equals(pair.Value, uniqueIdMapping, StringComparison.OrdinalIgnoreCase))
                    {
                        schHandle = pair.Key;
                        return true;
                    }
                }
                schHandle = null;
                return false;
            }
        }

        public void LockAndExecute(Action action)
        {
            lock (sync)
            {
                action();
            }
        }
    }
}
