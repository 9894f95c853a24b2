using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    /// <summary>
    /// Parameter names by group name, in the order the groups are shown.
    /// </summary>
    public class ParameterGrouping
    {
        public IDictionary<string, IList<string>> Groups { get; set; } = new Dictionary<string, IList<string>>();

        public static ParameterGrouping CreateEmpty()
        {
            return new ParameterGrouping();
        }

        /// <summary>
        /// Adds the groups and names not yet there; names already grouped stay where they are.
        /// </summary>
        public void Merge(IDictionary<string, IList<string>> groups)
        {
            var known = new HashSet<string>(Groups.Values.SelectMany(names => names));
            foreach (var group in groups)
            {
                if (!Groups.TryGetValue(group.Key, out var names))
                {
                    names = new List<string>();
                    Groups[group.Key] = names;
                }
                foreach (var name in group.Value.Where(known.Add))
                {
                    names.Add(name);
                }
            }
        }
    }
}
