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
        // The names the server search filters (019) give a value the results must have or must
        // not have; 018 and 019's vault client read these as Equal and not Equal.
        Includes = Equal,
        Excludes = NotEqual
    }

    /// <summary>
    /// What a filter is set to: one of its values (ParameterFilterValue) or a range of numbers
    /// (RangeFilterValue).
    /// </summary>
    public abstract class FilterValue
    {
        /// <summary>
        /// A copy to hand on (e.g. in a request) apart from the filter it was taken from.
        /// </summary>
        public virtual FilterValue Copy()
        {
            return (FilterValue)MemberwiseClone();
        }
    }

    /// <summary>
    /// A range of a numeric filter, bounds included.
    /// </summary>
    public class RangeFilterValue : FilterValue
    {
        public RangeFilterValue(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }

        public double Max { get; }

        public override bool Equals(object obj)
        {
            return obj is RangeFilterValue other && Min.Equals(other.Min) && Max.Equals(other.Max);
        }

        public override int GetHashCode()
        {
            return Min.GetHashCode() * 397 ^ Max.GetHashCode();
        }
    }

    /// <summary>
    /// One value of a filter, with the number of results that have it (null when not counted).
    /// Values are equal when their ids and texts are.
    /// </summary>
    public class ParameterFilterValue : FilterValue
    {
        public ParameterFilterValue(object id, string value, long? resultCount)
        {
            Id = id;
            Value = value;
            NormalizedValue = value;
            ResultsCount = resultCount;
        }

        public ParameterFilterValue(object id, string value, EqualityCondition equalityCondition = EqualityCondition.Equal)
            : this(id, value, null)
        {
            EqualityCondition = equalityCondition;
        }

        public object Id { get; }

        public string Value { get; }

        /// <summary>
        /// The value in a form that parses as a plain number (the value itself unless set).
        /// </summary>
        public string NormalizedValue { get; set; }

        public long? ResultsCount { get; }

        public static ParameterFilterValue Empty => new ParameterFilterValue(string.Empty, string.Empty);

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

        /// <summary>
        /// A range filter: its one value is the range from min to max.
        /// </summary>
        public FilterGroup(string id, string name, string hrid, bool isMostRelevant, double min, double max, ValueDescriptor valueDescriptor)
            : this(id, name, hrid, isMostRelevant, null, valueDescriptor)
        {
            IsRange = true;
            Min = min;
            Max = max;
            Values = new List<ParameterFilterValue>();
        }

        /// <summary>
        /// A filter with its values and the range they span (a numeric facet); isRange tells
        /// whether it filters by that range.
        /// </summary>
        public FilterGroup(string id, string name, string hrid, bool isMostRelevant, IEnumerable<ParameterFilterValue> values,
            double min, double max, bool isRange, ValueDescriptor valueDescriptor)
            : this(id, name, hrid, isMostRelevant, values, valueDescriptor)
        {
            IsRange = isRange;
            Min = min;
            Max = max;
        }

        /// <summary>
        /// A copy to set other values on.
        /// </summary>
        public FilterGroup Copy()
        {
            return IsRange
                ? new FilterGroup(Id, Name, Hrid, IsMostRelevant, Min, Max, ValueDescriptor)
                : new FilterGroup(Id, Name, Hrid, IsMostRelevant, Values, ValueDescriptor);
        }

        public string Id { get; }

        public string Name { get; }

        public string Hrid { get; }

        public bool IsMostRelevant { get; }

        /// <summary>
        /// The values the filter has, or is set to (none for a range filter: see Min and Max).
        /// </summary>
        public IEnumerable<ParameterFilterValue> Values { get; set; }

        public bool IsRange { get; set; }

        public double Min { get; }

        public double Max { get; }

        public ValueDescriptor ValueDescriptor { get; }
    }
}
