using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.Interfaces.Dto
{
    /// <summary>
    /// One parameter of a found component: its display name, the (encoded) field it comes from,
    /// its value and, for typed parameters, its unit.
    /// </summary>
    public struct ComponentParameter
    {
        public ComponentParameter(string name, string id, string value, IDimUnit unit = null)
        {
            Name = name;
            Id = id;
            Value = value;
            Unit = unit;
        }

        public string Name { get; }

        public string Id { get; }

        public string Value { get; }

        public IDimUnit Unit { get; }
    }

    /// <summary>
    /// Sorting by one result column; ParamName is the search field behind the column.
    /// </summary>
    public class CustomColumnSortDescription
    {
        public string Header { get; set; }

        public string ParamName { get; set; }

        public bool? IsSortedAscending { get; set; }

        public bool IsGroupingColumn { get; set; }

        public override bool Equals(object obj)
        {
            return obj is CustomColumnSortDescription other && Header == other.Header && ParamName == other.ParamName
                   && IsSortedAscending == other.IsSortedAscending && IsGroupingColumn == other.IsGroupingColumn;
        }

        public override int GetHashCode()
        {
            return ((Header?.GetHashCode() ?? 0) * 397) ^ (ParamName?.GetHashCode() ?? 0);
        }
    }

    /// <summary>
    /// The parameter filters and categories a search is narrowed to.
    /// </summary>
    public struct FiltersToApply : IEquatable<FiltersToApply>
    {
        public FiltersToApply(IEnumerable<FilterGroup> fieldFilters, IEnumerable<CategoryValue> categories, bool isOnlyLatest)
        {
            FieldFilters = fieldFilters?.ToList() ?? new List<FilterGroup>();
            Categories = categories?.ToList();
            IsOnlyLatest = isOnlyLatest;
        }

        public IReadOnlyList<FilterGroup> FieldFilters { get; }

        /// <summary>
        /// Null when the search is not limited to categories.
        /// </summary>
        public IReadOnlyList<CategoryValue> Categories { get; }

        public bool IsOnlyLatest { get; }

        public bool Equals(FiltersToApply other)
        {
            return IsOnlyLatest == other.IsOnlyLatest
                   && SameItems(FieldFilters, other.FieldFilters)
                   && SameItems(Categories, other.Categories);
        }

        public override bool Equals(object obj)
        {
            return obj is FiltersToApply other && Equals(other);
        }

        public override int GetHashCode()
        {
            return (FieldFilters?.Count ?? 0) * 397 ^ (Categories?.Count ?? -1) ^ IsOnlyLatest.GetHashCode();
        }

        private static bool SameItems<T>(IReadOnlyList<T> first, IReadOnlyList<T> second)
        {
            if (first == null || second == null)
            {
                return first == null && second == null || (first ?? second).Count == 0;
            }
            return first.SequenceEqual(second);
        }
    }

    /// <summary>
    /// What to search for: keyword, filters, sorting and the size of a page. The default value is
    /// the empty request.
    /// </summary>
    public struct SearchRequest : IEquatable<SearchRequest>
    {
        public SearchRequest(string keyword, int pageSize, FiltersToApply filters, bool includeFiltersInResult,
            IEnumerable<CustomColumnSortDescription> sortDescriptions, bool includeCategoryInFacets, bool ignoreCategoriesProcessing)
        {
            Keyword = keyword;
            PageSize = pageSize;
            Filters = filters;
            IncludeFiltersInResult = includeFiltersInResult;
            SortDescriptions = sortDescriptions?.ToList() ?? new List<CustomColumnSortDescription>();
            IncludeCategoryInFacets = includeCategoryInFacets;
            IgnoreCategoriesProcessing = ignoreCategoriesProcessing;
            IsEmpty = false;
        }

        /// <summary>
        /// True only for the default value, which no search has been made from.
        /// </summary>
        public bool IsEmpty { get; private set; }

        public string Keyword { get; }

        public int PageSize { get; }

        public FiltersToApply Filters { get; }

        public bool IncludeFiltersInResult { get; }

        public IReadOnlyList<CustomColumnSortDescription> SortDescriptions { get; }

        public bool IncludeCategoryInFacets { get; }

        public bool IgnoreCategoriesProcessing { get; }

        /// <summary>
        /// Requests are equal when they ask for the same results; the page size is not compared.
        /// </summary>
        public bool Equals(SearchRequest other)
        {
            return IsEmpty == other.IsEmpty
                   && Keyword == other.Keyword
                   && Filters.Equals(other.Filters)
                   && IncludeFiltersInResult == other.IncludeFiltersInResult
                   && IncludeCategoryInFacets == other.IncludeCategoryInFacets
                   && IgnoreCategoriesProcessing == other.IgnoreCategoriesProcessing
                   && (SortDescriptions ?? new List<CustomColumnSortDescription>()).SequenceEqual(other.SortDescriptions ?? new List<CustomColumnSortDescription>());
        }

        public override bool Equals(object obj)
        {
            return obj is SearchRequest other && Equals(other);
        }

        public override int GetHashCode()
        {
            return (Keyword?.GetHashCode() ?? 0) * 397 ^ Filters.GetHashCode();
        }
    }

    /// <summary>
    /// Asks for one revision of a component, by its revision GUID.
    /// </summary>
    public class RevisionSearchRequest
    {
        public RevisionSearchRequest(string revisionGuid)
        {
            RevisionGuid = revisionGuid;
        }

        public string RevisionGuid { get; }
    }
}
