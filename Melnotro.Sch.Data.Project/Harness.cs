using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melnotro.Sch.Data.Project.Harness
{
    /// <summary>An entry of a harness type; an entry with a harness type nests that harness.</summary>
    public class HarnessEntryDef : IEquatable<HarnessEntryDef>
    {
        public HarnessEntryDef(string value, string harnessType)
        {
            Value = value;
            HarnessType = harnessType ?? string.Empty;
        }

        public string Value { get; }
        public string HarnessType { get; }

        public bool Equals(HarnessEntryDef other) =>
            other != null && string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase)
                          && string.Equals(HarnessType, other.HarnessType, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as HarnessEntryDef);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Value ?? string.Empty);
    }

    /// <summary>
    /// A harness type: its direct entries and, unwound through nested harness types, every path of
    /// entries from the top down to a plain entry.
    /// </summary>
    public class HarnessConnectorDef
    {
        public HarnessConnectorDef(string harnessType)
            : this(harnessType, new List<HarnessEntryDef>())
        {
        }

        public HarnessConnectorDef(string harnessType, List<HarnessEntryDef> entries)
        {
            HarnessType = harnessType;
            Entries = entries;
            EntriesUnwind = entries.Select(entry => new[] { entry }).ToList();
        }

        public string HarnessType { get; }
        public IReadOnlyList<HarnessEntryDef> Entries { get; }
        public IReadOnlyList<HarnessEntryDef[]> EntriesUnwind { get; internal set; }
    }

    /// <summary>
    /// Reads harness definition files. Each line "HarnessType.Entry" declares an entry; a line
    /// "HarnessType.Entry=NestedType" declares an entry that nests another harness type.
    /// </summary>
    public static class HarnessDefinitionsReader
    {
        public static IReadOnlyDictionary<string, HarnessConnectorDef> CollectHarnessDefinitions(IEnumerable<string> harnessFilesPaths)
        {
            var entries = new Dictionary<string, List<HarnessEntryDef>>(StringComparer.OrdinalIgnoreCase);
            foreach (var path in harnessFilesPaths)
            {
                if (!File.Exists(path)) continue;
                foreach (var rawLine in File.ReadAllLines(path))
                {
                    string line = rawLine.Trim();
                    int dot = line.IndexOf('.');
                    if (dot <= 0) continue;
                    int eq = line.IndexOf('=', dot);
                    string type = line.Substring(0, dot);
                    string entry = eq < 0 ? line.Substring(dot + 1) : line.Substring(dot + 1, eq - dot - 1);
                    string nested = eq < 0 ? string.Empty : line.Substring(eq + 1);
                    if (!entries.TryGetValue(type, out var list))
                    {
                        entries[type] = list = new List<HarnessEntryDef>();
                    }
                    list.Add(new HarnessEntryDef(entry, nested));
                }
            }

            var definitions = entries.ToDictionary(pair => pair.Key, pair => new HarnessConnectorDef(pair.Key, pair.Value), StringComparer.OrdinalIgnoreCase);
            foreach (var definition in definitions.Values)
            {
                definition.EntriesUnwind = Unwind(definition, definitions, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            }
            return definitions;
        }

        private static List<HarnessEntryDef[]> Unwind(HarnessConnectorDef definition, Dictionary<string, HarnessConnectorDef> definitions, HashSet<string> visiting)
        {
            var result = new List<HarnessEntryDef[]>();
            visiting.Add(definition.HarnessType);
            foreach (var entry in definition.Entries)
            {
                if (IsHarnessEntryNest(entry) && definitions.TryGetValue(entry.HarnessType, out var nested) && !visiting.Contains(nested.HarnessType))
                {
                    foreach (var path in Unwind(nested, definitions, visiting))
                    {
                        result.Add(new[] { entry }.Concat(path).ToArray());
                    }
                }
                else
                {
                    result.Add(new[] { entry });
                }
            }
            visiting.Remove(definition.HarnessType);
            return result;
        }

        public static bool IsHarnessEntryNest(HarnessEntryDef entry) => !string.IsNullOrEmpty(entry.HarnessType);

        public static string GetNestedHarnessEntryName(HarnessEntryDef entry) => entry.Value;

        public static string GetNestedHarnessTypeName(HarnessEntryDef entry) => entry.HarnessType;
    }
}
