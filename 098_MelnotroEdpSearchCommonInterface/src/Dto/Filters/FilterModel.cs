using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.Search.Common.Interfaces.Dto.Filters
{
    /// <summary>
    /// How the values of a filter are read: plain text, digital values with a unit, dimensional or
    /// plain numbers.
    /// </summary>
    public enum ValueKind
    {
        Unknown,
        Text,
        Digital,
        Dimensional,
        Numerical,
        Numeric = Numerical
    }

    public enum CategoryType
    {
        Root,
        Current,
        Folder,
        ServerCategory,
        Unmanaged,
        UnmanagedRoot
    }

    /// <summary>
    /// Where a part request is made from.
    /// </summary>
    public enum PartRequestMode
    {
        Search,
        PartSearch,
        ComponentSearch
    }

    public enum EqualityCondition
    {
        Equal,
        EqualsTo,
        Exact,
        Is,
        NotEqual,
        Includes,
        Excludes
    }

    /// <summary>
    /// One value of a filter, with the number of results that have it (null when not counted).
    /// Values are equal when their ids and texts are.
    /// </summary>
    public class ParameterFilterValue
    {
        public ParameterFilterValue(object id, string value, long? resultCount)
        {
            Id = id;
            Value = value;
            ResultCount = resultCount;
        }

        public ParameterFilterValue(object id, string value, EqualityCondition equalityCondition = EqualityCondition.Equal)
            : this(id, value, (long?)null)
        {
            EqualityCondition = equalityCondition;
        }

        public object Id { get; }

        public string Value { get; }

        public long? ResultCount { get; }

        public EqualityCondition EqualityCondition { get; }

        public override bool Equals(object obj)
        {
            return obj is ParameterFilterValue other && Equals(Id, other.Id) && Value == other.Value;
        }

        public override int GetHashCode()
        {
            return (Id?.GetHashCode() ?? 0) * 397 ^ (Value?.GetHashCode() ?? 0);
        }
    }

    /// <summary>
    /// A filter (a parameter, or the categories) with its values.
    /// </summary>
    public class FilterGroup
    {
        public FilterGroup(string id, string name, string hrid, bool isMostRelevant, IEnumerable<ParameterFilterValue> values, ValueDescriptor valueDescriptor)
        {
            Id = id;
            Name = name;
            Hrid = hrid;
            IsMostRelevant = isMostRelevant;
            Values = values?.ToList() ?? new List<ParameterFilterValue>();
            ValueDescriptor = valueDescriptor;
        }

        public string Id { get; }

        public string Name { get; }

        public string Hrid { get; }

        public bool IsMostRelevant { get; }

        public IReadOnlyList<ParameterFilterValue> Values { get; }

        public ValueDescriptor ValueDescriptor { get; }
    }
}
