/*
 * Describes how search filter values are read (kind, unit and dimension), bundles the filter
 * groups by key, the category tree and an optional total count that a search source returns, and
 * defines the category node type used in that tree. CategoryValue constructors chain from the most
 * specific overload down to the one that calls the base, each adding the properties it alone sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;

namespace Melnotro.Edp.Search.Common.Interfaces.Dto.Filters
{
    public class ValueDescriptor
    {
        public static ValueDescriptor Text { get; } = new ValueDescriptor(Filters.ValueKind.Text);
        /// <summary>
        /// Default is the same instance as Text, so changing a settable property through one also
        /// changes the other.
        /// </summary>
        public static ValueDescriptor Default { get; } = Text;

        public ValueKind ValueKind { get; set; }
        public IDimUnit Unit { get; set; }
        /// <summary>
        /// The initializer is overwritten by the constructor, which leaves Dimension null only when
        /// no unit is given.
        /// </summary>
        public Dimension? Dimension { get; set; } = null;

        public ValueDescriptor(ValueKind valueKind, IDimUnit unit = null)
        {
            ValueKind = valueKind;
            Unit = unit;
            // Dimension is copied once here; assigning Unit later does not update it.
            Dimension = unit?.Dimension;
        }
    }

    public struct SearchSourceFilters
    {
        /// <summary>
        /// Every copy of Empty refers to one shared dictionary, so entries added through its
        /// FieldFilters appear in every later use of Empty; default(SearchSourceFilters) instead
        /// has null FieldFilters and Categories.
        /// </summary>
        public static readonly SearchSourceFilters Empty = new SearchSourceFilters(new Dictionary<string, FilterGroup>(), Enumerable.Empty<CategoryValue>()); 

        /// <summary>
        /// Leaves TotalCount null, meaning no total was supplied.
        /// </summary>
        public SearchSourceFilters(IDictionary<string, FilterGroup> filters, IEnumerable<CategoryValue> categories)
            : this(filters, categories, null)
        {
        }

        public SearchSourceFilters(IDictionary<string, FilterGroup> filters, IEnumerable<CategoryValue> categories, int? totalCount)
        {
            FieldFilters = filters;
            Categories = categories;
            TotalCount = totalCount;
        }

        public int? TotalCount { get; }

        public IDictionary<string, FilterGroup> FieldFilters { get; }

        public IEnumerable<CategoryValue> Categories { get; }
    }


    public sealed class CategoryValue : ParameterFilterValue, IEquatable<CategoryValue>
    {
        /// <summary>
        /// Maps to id "Uncategorized", server id "Uncategorized", level 1, display value
        /// "Uncategorized", no sub-categories and a null result count.
        /// </summary>
        public static CategoryValue Uncategorized { get; } = new CategoryValue("Uncategorized", "Uncategorized", CategoryType.ServerCategory, 1, "Uncategorized", Enumerable.Empty<CategoryValue>(), null);

        public CategoryType Type { get; }
        public string Guid { get; }
        public IEnumerable<CategoryValue> SubValues { get; }
        public int Level { get; }
        public bool IsSearchIgnoring { get; }
        public bool IsProjectLibrary { get; }
        public bool IsLocalSearchLibrary { get; }
        public string UniqueServerId { get; }
        /// <summary>
        /// The category has an icon of its own to show.
        /// </summary>
        public bool HasIcon { get; }

        /// <summary>
        /// Base of the constructor chain: Guid is stored as given, while Type, HasIcon,
        /// IsProjectLibrary and IsLocalSearchLibrary keep their default values.
        /// </summary>
        public CategoryValue(object id, string uniqueServerId, string guid, int level, string value, IEnumerable<CategoryValue> subValues,
                             long? resultCount, bool isSearchIgnoring = false)
            : base(id, value, resultCount)
        {
            Guid = guid;
            Level = level;
            SubValues = subValues;
            IsSearchIgnoring = isSearchIgnoring;
            UniqueServerId = uniqueServerId;
        }

        /// <summary>
        /// Uses an empty Guid instead of null.
        /// </summary>
        /// <summary>
        /// A category of a server (results not counted).
        /// </summary>
        public CategoryValue(object id, string uniqueServerId, string guid, int level, string value, IEnumerable<CategoryValue> subValues)
            : this(id, uniqueServerId, guid, level, value, subValues, null)
        {
        }

        /// <summary>
        /// Passes string.Empty as Guid, so categories built through this overload or the
        /// CategoryType overload never have a null Guid; HasIcon is set only here.
        /// </summary>
        public CategoryValue(object id, string uniqueServerId, int level, string value, IEnumerable<CategoryValue> subValues,
                     long? resultCount = null, bool isSearchIgnoring = false, bool hasIcon = false)
                    : this(id, uniqueServerId, string.Empty, level, value, subValues, resultCount, isSearchIgnoring)
        {
            HasIcon = hasIcon;

        }

        /// <summary>
        /// Chains through the overload above without hasIcon, so a category built with a
        /// CategoryType always has HasIcon false and an empty Guid.
        /// </summary>
        public CategoryValue(object id, string uniqueServerId, CategoryType type, int level, string value, IEnumerable<CategoryValue> subValues,
                             long? resultCount, bool isSearchIgnoring = false, bool isProjectLibrary = false, bool isLocalSearchLibrary = false)
            : this(id, uniqueServerId, level, value, subValues, resultCount, isSearchIgnoring)
        {
            Type = type;
            IsProjectLibrary = isProjectLibrary;
            IsLocalSearchLibrary = isLocalSearchLibrary;
        }

        /// <summary>
        /// Defers entirely to the base equality, so none of the properties declared in this class
        /// are compared here.
        /// </summary>
        public bool Equals(CategoryValue other)
        {
            return base.Equals(other);
        }
    }
}
