/*
 * Extension helpers that classify filter groups by name prefix. One tells whether a group lies
 * outside a permanent exclusion list. The others decide whether a group is top relevant and give
 * its rank, which follows the order of the prefixes in TopNames. Prefix lookups are memoised per
 * group name in static concurrent dictionaries that live for the process.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public static class FilterGroupExtensions
    {
		public const string RevisionStateParameterName = "Revision State";

        private static readonly HashSet<string> excludedFromFavoritesFilterGroups = new HashSet<string>(new[]
        {
            "Comment",
            "Name",
            "Description",
            "Revision ID",
            "Revision",
            RevisionStateParameterName,
            "Notes",
            "Item ID",
            "ComponentLink1Description",
			"ItemHRID",
			"LatestRevisionDate",
			"AccesRights",
			"ItemDescription",
			"FootprintDescription",
			"FootprintRevisionID"
        });

        public static bool IsNotPermanentExcluded(this ParameterFilterGroupViewModel group)
        {
            // A group with fewer than two values always gives false. Matching is by prefix, so the
            // entry "Name" also excludes any group whose name begins with "Name".
            return group.Values.Count > 1 && !excludedFromFavoritesFilterGroups.Any(ex => group.Name.StartsWith(ex));
        }

        private static readonly List<string> TopNames = new List<string>(new[]
        {
            "Val",
            "Cap",
            "Res",
            "Freq",
            "Volt",
            "Power",
            "Packag",
            "Case",
            "Tol"
        });

        private static readonly ConcurrentDictionary<string, bool> IsTopNameCache = new ConcurrentDictionary<string, bool>();

        private static readonly ConcurrentDictionary<string, int> TopOrderCache = new ConcurrentDictionary<string, int>();

        public static bool IsTopRelevant(this ParameterFilterGroupViewModel group)
        {
            // A top name counts when it has no counted values, or two or more values. With one
            // value that has a count, it counts only if that count exceeds 1: a count of 1 gives
            // false and a count of 3 gives true. A name with zero values gives true.
            bool result = group.Values.Any(v => v.ResultsCount.HasValue);

            if (IsTopName(group.Name))
            {
                if (result && group.Values.Count < 2)
                    return group.Values.Any(v => v.ResultsCount > 1 && v.ResultsCount != null);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the top relevant order, the lower the order, the most relevant it is.
        /// Non prioritized results will have order int.maxvalue
        /// </summary>
        /// <param name="group"></param>
        /// <returns>Int32.MaxValue if not a top filter</returns>
        public static int GetTopRelevantOrder(this ParameterFilterGroupViewModel group)
        {
            // A name matching several prefixes takes the first one in list order. The rank is
            // computed once per distinct name and then served from the cache.
            return TopOrderCache.GetOrAdd(group.Name, n =>
            {
                var index = TopNames.FindIndex(x => n.StartsWith(x, System.StringComparison.InvariantCultureIgnoreCase));
                if (index < 0)
                {
                    return int.MaxValue;
                }
                return index;
            });
        }

        private static bool IsTopName(string name)
        {
            return IsTopNameCache.GetOrAdd(name, n => TopNames.Any(x => n.StartsWith(x, System.StringComparison.InvariantCultureIgnoreCase)));
        }
    }
}
