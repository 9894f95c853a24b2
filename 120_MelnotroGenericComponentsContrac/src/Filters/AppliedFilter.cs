/*
 * Pairs a filter name with the values chosen for it. ToString renders, for example, "Color: Red,
 * Blue" by joining each value's Value text.
 */
using System.Collections.Generic;

namespace Melnotro.GenericComponents.Contracts.Filters
{
    public class AppliedFilter
    {
        public string Name { get; }
        public IReadOnlyCollection<AppliedFilterValue> Values { get; }

        public AppliedFilter(string name, IReadOnlyCollection<AppliedFilterValue> values)
        {
            Name = name;
            Values = values;
        }

        public override string ToString()
        {
            return Name + ": " + string.Join(", ", Values);
        }
    }
}
