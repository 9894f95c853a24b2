/*
 * Describes one filter offered for a component type: its name, its kind and its options. ToString
 * gives, for example, "Size (Numeric): S, M", using each option's display text.
 */
using System.Collections.Generic;

namespace Melnotro.GenericComponents.Contracts.Filters
{
    public class Filter
    {
        public string Name { get; }
        public IReadOnlyCollection<FilterValue> Values { get; }
        public FilterType Type { get; }

        public Filter(string name, FilterType type, IReadOnlyCollection<FilterValue> values)
        {
            Name = name;
            Type = type;
            Values = values;
        }

        public override string ToString()
        {
            return $"{Name} ({Type}): {string.Join(", ", Values)}";
        }
    }
}
