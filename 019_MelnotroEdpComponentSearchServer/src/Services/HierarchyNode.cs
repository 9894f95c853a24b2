using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    /// <summary>
    /// A node of the category tree made from category facet values, which are paths such as
    /// "Resistors\Chip\". Count is the number of results in the node and all nodes under it.
    /// </summary>
    internal sealed class HierarchyNode
    {
        private HierarchyNode(string path, string name, long count, IReadOnlyList<HierarchyNode> children)
        {
            Path = path;
            Name = name;
            Count = count;
            Children = children;
        }

        public string Path { get; }

        public string Name { get; }

        public long Count { get; }

        public IReadOnlyList<HierarchyNode> Children { get; }

        /// <summary>
        /// The root nodes of the tree the paths make, in name order.
        /// </summary>
        public static IEnumerable<HierarchyNode> Parse(IEnumerable<ParameterValue> values)
        {
            var paths = values
                .Where(v => !string.IsNullOrEmpty(v.Value))
                .Select(v => new { Parts = v.Value.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries), Count = v.Count ?? 0 })
                .Where(p => p.Parts.Length > 0)
                .ToList();
            return Build(paths.Select(p => Tuple.Create(p.Parts, p.Count)).ToList(), 0, string.Empty);
        }

        private static List<HierarchyNode> Build(List<Tuple<string[], long>> paths, int level, string parentPath)
        {
            return paths
                .Where(p => p.Item1.Length > level)
                .GroupBy(p => p.Item1[level], StringComparer.OrdinalIgnoreCase)
                .OrderBy(g => g.Key, StringComparer.OrdinalIgnoreCase)
                .Select(g =>
                {
                    var path = parentPath + g.Key + "\\";
                    return new HierarchyNode(path, g.Key, g.Sum(p => p.Item2), Build(g.ToList(), level + 1, path));
                })
                .ToList();
        }
    }
}
