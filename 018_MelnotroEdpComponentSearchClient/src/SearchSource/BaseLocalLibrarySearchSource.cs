/*
 * Serves component searches over one local library by loading its components once through the
 * library reader, keeping them in a per-instance cache, and then filtering, scoring and sorting in
 * memory. SearchAsync runs GetSearchResponse on a pool thread; that method fills the cache under a
 * lock, then applies keyword filtering (plain substring or '*' pattern, ranked by score), then
 * parameter filtering (value groups and range groups), then the requested sorts using per-field
 * natural comparers. When sorts are applied they decide the order, and the keyword-score order
 * only breaks ties. ClearCache drops the component list and also the comparer map shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.ComponentService;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.ClientWrapper.Utils;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Sorting;
using Melnotro.Data.Dimensional;
using RT_IntegratedLibrary;
using rt_basic;
using System.Text.RegularExpressions;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.SearchSource
{
    internal class BaseLocalLibrarySearchSource : ICacheableSearchSource
    {
        /// <summary>
        /// Gets unique identifier of source. It can be used for distinguishing same search sources (like
        /// similarity sources for different schematic documents)
        /// </summary>
        public string UniqueId => $"{Guid}{Name}{Type}";

        public string Guid { get; }

        public string Name { get; }

        public string Path { get; }

        public SearchSourceType Type { get; }

        /// <summary>
        /// Full component list from the last successful library read; null until the first read
        /// that returns any component, and again after ClearCache.
        /// </summary>
        protected List<IComponentInfo> Cache { get; set; }

        /// <summary>
        /// Holds the most recent request passed to GetSearchResponse, overwritten on each call.
        /// </summary>
        public SearchRequest Request { get; protected set; }

        /// <summary>
        /// Keyword scores: a hit anywhere scores BasicScore (1), a hit at the start doubles it (2),
        /// and a hit in the component Name doubles again, so the top score is 4.
        /// </summary>
        private const double BasicScore = 1;
        private const double PrioritizedFieldMultiplier = 2;
        private const double BeginsFromKeywordMultiplier = 2;

        /// <summary>
        /// Sort fields whose names start with one of these prefixes (case-insensitive) get
        /// RkmNaturalStringComparer instead of NaturalStringComparer.
        /// </summary>
        private static readonly string[] RkmFieldPrefixes = { "Value", "Res", "Cap" };

        /// <summary>
        /// Passed to LocalLibraryHelper.CreateComponentInfo so every built component info carries
        /// this library's identity, service and placer.
        /// </summary>
        private readonly LibraryRelatedDetails libraryRelatedDetails;

        /// <summary>
        /// Serializes the cache fill so concurrent searches on one instance do not both read the
        /// whole library.
        /// </summary>
        private readonly object locker = new object();

        private readonly ISdkRequestExecutor executor;
        /// <summary>
        /// Static, so one field name maps to one comparer across all instances; GetComparer fills
        /// it lazily and ClearCache empties it.
        /// </summary>
        private static readonly Dictionary<string, IComparer<string>> comparerByFieldNameCache =
            new Dictionary<string, IComparer<string>>();

        public BaseLocalLibrarySearchSource(
            string guid,
            string name,
            string path,
            SearchSourceType type,
            ISdkRequestExecutor executor,
            ILibraryDataReader reader,
            ComponentService service,
            IComponentPlacer<LocalLibraryPlacementInfo> placer)
        {
            libraryRelatedDetails = new LibraryRelatedDetails(
                guid,
                name,
                path,
                type,
                service,
                placer);

            this.executor = executor;
            Reader = reader;
            Service = service;
            Placer = placer;
            Type = type;
            Guid = guid;
            Name = name;
            Path = path;
        }

        protected readonly ILibraryDataReader Reader;

        protected readonly ComponentService Service;

        protected readonly IComponentPlacer<LocalLibraryPlacementInfo> Placer;

        /// <summary>
        /// Runs the synchronous search on the thread pool and wraps the full result array in an
        /// enumerator that pages it by request.PageSize.
        /// </summary>
        public async Task<ISearchResultEnumerator> SearchAsync(SearchRequest request)
        {
            var searchResponse =
                await Task.Run(() => GetSearchResponse(request)).ConfigureAwait(false);
            return new LocalSearchResultEnumerator(request.PageSize, searchResponse, request);
        }

        /// <summary>
        /// Clearing forces the next search to read the whole library again; clearing the comparer
        /// map affects every instance, not only this one.
        /// </summary>
        public void ClearCache()
        {
            this.Cache = null;
            comparerByFieldNameCache.Clear();
        }

        protected IComponentInfo[] GetSearchResponse(SearchRequest request)
        {
            this.Request = request;

            // Pipe-separated option string handed unchanged to the reader's component search.
            const string
                reaparameters = "ExcludeParametersVisibility=True|ExcludeEmptySystemParameters=True|DeferredLoadModels=True|IncludeAllParameters=True";
            // The cache is read before the lock; if it is still null inside the lock, this call
            // reads the library itself.
            var searchResponse = this.Cache;
            lock (this.locker)
            {
                if (searchResponse == null)
                {
                    // Reads every component of the library identified by Guid with an empty query
                    // string and maps each result through CreateComponentInfo, which derived
                    // classes may override.
                    searchResponse = ((IInterfaceList)this.Reader
                        .SearchComponentsEx(this.Guid, string.Empty, reaparameters))
                        .GetEnumerable<ISearchComponentResult>()
                        .Select(this.CreateComponentInfo).ToList();
                    // An empty read is not cached, so a library with no components is queried
                    // again on the next search.
                    if (searchResponse.Any())
                    {
                        this.Cache = searchResponse;
                    }
                    // Fast path only on the fill path: with no field filters, keyword or sorts,
                    // the freshly read list is returned as is. Later calls with a warm cache take
                    // the full pipeline, which yields the same items.
                    if (!request.Filters.FieldFilters.Any()
                        && string.IsNullOrEmpty(request.Keyword)
                        && (request.SortDescriptions == null || !request.SortDescriptions.Any()))
                    {
                        return searchResponse.ToArray();
                    }
                }
            }
            // OrderBy with a constant key turns the sequence into an IOrderedEnumerable so ThenBy
            // can chain; since the sort is stable, items keep the keyword-score order until a sort
            // field reorders them.
            var filteredResult = FilterByParameters(FilterByKeyword(searchResponse, request.Keyword), request.Filters)
                .OrderBy(m => true);
            if (request.SortDescriptions != null
                && request.SortDescriptions.Any())
            {
                foreach (var sortDescription in request.SortDescriptions)
                {
                    // A null sort description yields a null header, which hits the early return
                    // below.
                    var sortField = sortDescription?.Header;
                    var isAscending = sortDescription?.IsSortedAscending ?? false;
                    // An empty header or "<score>" stops the loop and returns with only the
                    // earlier descriptions applied, leaving the remaining items in score order.
                    if (string.IsNullOrEmpty(sortField) || sortField == "<score>")
                    {
                        return filteredResult.ToArray();
                    }

                    // Each description sorts by the displayed value of that parameter; components
                    // lacking it get a null key, which is passed to the field's comparer.
                    if (isAscending)
                    {
                        filteredResult = filteredResult.ThenBy(
                            m => m.DisplayedParametersValuesByName.GetValueOrDefault(sortField, null),
                            GetComparer(sortField));
                    }
                    else
                    {
                        filteredResult = filteredResult.ThenByDescending(
                            m => m.DisplayedParametersValuesByName.GetValueOrDefault(sortField, null),
                            GetComparer(sortField));
                    }
                }
            }
            
            return filteredResult.ToArray();
        }

        /// <summary>
        /// Picks and memoizes a comparer per field name, e.g. "Capacitance" matches the "Cap"
        /// prefix and gets RkmNaturalStringComparer, while "Manufacturer" gets
        /// NaturalStringComparer.
        /// </summary>
        private static IComparer<string> GetComparer(string fieldName)
        {
            IComparer<string> comparer;
            if (comparerByFieldNameCache.TryGetValue(fieldName, out comparer))
            {
                return comparer;
            }
            if (RkmFieldPrefixes.Any(
                pr => fieldName.StartsWith(pr, StringComparison.InvariantCultureIgnoreCase)))
            {
                comparer = RkmNaturalStringComparer.Default;
            }
            else
            {
                comparer = NaturalStringComparer.Default;
            }
            comparerByFieldNameCache[fieldName] = comparer;

            return comparer;
        }

        /// <summary>
        /// Calculates score for each component info in <paramref name="searchResult"/> and filteres the result by score != 0.
        /// If the keyword contains '*' sign it is concidered as a search pattern.
        /// </summary>
        /// <param name="searchResult">Components to be filtered.</param>
        /// <param name="keyword">Filter keyword. If keyword contains '*' signs it is concidered as a search pattern.</param>
        /// <returns>Filtered and ordered by score component info sequence.</returns>
        private static IEnumerable<IComponentInfo> FilterByKeyword(IEnumerable<IComponentInfo> searchResult, string keyword)
        {
            // Leading and trailing '*' are dropped, so "*abc*" becomes the plain keyword "abc" and
            // a keyword of only '*' characters returns every component unfiltered.
            string processedKeyword = keyword?.Trim('*');
            if (string.IsNullOrEmpty(processedKeyword))
                return searchResult;

            // Without inner wildcards each component is scored by substring search; zero-score
            // components are dropped and the rest ordered by descending score, ties keeping
            // library order.
            if (!processedKeyword.Contains('*')) // If there are no wildcards then this is just a keyword (not a search pattern)
                return searchResult.Select(componentInfo => new { componentInfo, score = ByKeywordScore(componentInfo, processedKeyword) })
                                             .Where(c => c.score > 0)
                                             .OrderByDescending(c => c.score)
                                             .Select(c => c.componentInfo);

            // Inner '*' becomes ".*" after escaping everything else, so "ab*cd" yields the pattern
            // "^ab.*cd", anchored at the start of the scored text.
            var pattern = @"^" + Regex.Escape(processedKeyword).Replace(@"\*", ".*");

            return searchResult.Select(componentInfo => new { componentInfo, score = ByKeywordPatternScore(componentInfo, pattern) })
                                         .Where(c => c.score > 0)
                                         .OrderByDescending(c => c.score)
                                         .Select(c => c.componentInfo);
        }

        /// <summary>
        /// A component must satisfy every filter group in filters.FieldFilters; an empty group list
        /// keeps every component.
        /// </summary>
        private static IEnumerable<IComponentInfo> FilterByParameters(IEnumerable<IComponentInfo> searchResult, FiltersToApply filters)
        {
            return searchResult.Where(x => ByParametersPredicate(x, filters.FieldFilters));
        }

        private static bool ByParametersPredicate(
            IComponentInfo component,
            IEnumerable<FilterGroup> parameterFilters)
        {
            foreach (var filter in parameterFilters)
            {
                // Range groups must first pass the min/max check, and then still pass the value
                // check below.
                if (filter.IsRange && !CheckIsPassedByFilterRange(component, filter))
                    return false;
                // Values inside one group are OR-ed: one passing value is enough. A group with no
                // values rejects every component, because Any on an empty sequence is false.
                if (!filter.Values.Any(x => CheckIsPassedByFilterValue(filter.Name, x, component)))
                    return false;

            }

            return true;
        }

        /// <summary>
        /// Each combination holds exactly one flag from each of three sets: target value empty or
        /// not, equality required or difference required, and the parameter equal, different or
        /// unknown.
        /// </summary>
        [Flags]
        private enum FilterAccordanceCase
        {
            TargetValueEmpty = 1,
            TargetValueNotEmpty = 1 << 1,
            MustBeEqual = 1 << 2,
            MustBeDifferent = 1 << 3,
            ParameterEquals = 1 << 4,
            ParameterDiffers = 1 << 5,
            ParameterUnknown = 1 << 6,
        }

        private static FilterAccordanceCase GetFilterAccordanceCase(string parameterName, ParameterFilterValue filterValue, IComponentInfo component)
        {
            var result = string.IsNullOrEmpty(filterValue.Value) ? FilterAccordanceCase.TargetValueEmpty : FilterAccordanceCase.TargetValueNotEmpty;
            result |= (filterValue.EqualityCondition == EqualityCondition.Equal) ? FilterAccordanceCase.MustBeEqual : FilterAccordanceCase.MustBeDifferent;
            // A missing parameter and a parameter with an empty value are both treated as unknown.
            if (!component.DisplayedParametersValuesByName.TryGetValue(parameterName, out string parameterValue) || string.IsNullOrEmpty(parameterValue))
            {
                result |= FilterAccordanceCase.ParameterUnknown;
                return result;
            }

            // Comparison ignores case, so a filter value "x7r" equals a parameter value "X7R".
            result |= (string.Equals(filterValue.Value, parameterValue, StringComparison.InvariantCultureIgnoreCase))
                ? FilterAccordanceCase.ParameterEquals
                : FilterAccordanceCase.ParameterDiffers;
            return result;
        }

        // table for all possible combinations of filter & filterValue & parameterValue:
        // true when filterValue is empty & parameterNameDifferent & parameterValueDifferent (TargetValueEmpty | MustBeDifferent | ParameterDiffers)
        // false when filterValue is empty & parameterNameEquals & parameterValueDifferent (TargetValueEmpty | MustBeEqual | ParameterDiffers)
        // false when filterValue is empty & parameterNameDifferent & parameterValueEquals (TargetValueEmpty | MustBeDifferent | ParameterEquals)
        // false when filterValue is empty & parameterNameDifferent & parameterValueUnknown (TargetValueEmpty | MustBeDifferent | ParameterUnknown)
        // true when filterValue is empty & parameterNameEquals & parameterValueEquals (TargetValueEmpty | MustBeEqual | ParameterEquals)
        // true when filterValue is empty & parameterNameEquals & parameterValueUnknown (TargetValueEmpty | MustBeEqual | ParameterUnknown)
        // true when filterValue is value & parameterNameDifferent & parameterValueDifferent (TargetValueNotEmpty | MustBeDifferent | ParameterDiffers)
        // false when filterValue is value & parameterNameEquals & parameterValueDifferent (TargetValueNotEmpty | MustBeEqual | ParameterDiffers)
        // false when filterValue is value & parameterNameDifferent & parameterValueEquals (TargetValueNotEmpty | MustBeDifferent | ParameterEquals)
        // true when filterValue is value & parameterNameDifferent & parameterValueUnknown (TargetValueNotEmpty | MustBeDifferent | ParameterUnknown)
        // true when filterValue is value & parameterNameEquals & parameterValueEquals (TargetValueNotEmpty | MustBeEqual | ParameterEquals)
        // false when filterValue is value & parameterNameEquals & parameterValueUnknown (TargetValueNotEmpty | MustBeEqual | ParameterUnknown)
        private static bool CheckIsPassedByFilterValue(string parameterName, ParameterFilterValue filterValue, IComponentInfo component)
        {
            // Example: filter value "" with Equal on a component lacking the parameter gives
            // TargetValueEmpty | MustBeEqual | ParameterUnknown, which passes, so "equals empty"
            // matches components without that value.
            switch (GetFilterAccordanceCase(parameterName, filterValue, component))
            {
                case FilterAccordanceCase.TargetValueNotEmpty | FilterAccordanceCase.MustBeEqual | FilterAccordanceCase.ParameterEquals:
                    return true;
                case FilterAccordanceCase.TargetValueNotEmpty | FilterAccordanceCase.MustBeDifferent | FilterAccordanceCase.ParameterEquals:
                    return false;
                case FilterAccordanceCase.TargetValueNotEmpty | FilterAccordanceCase.MustBeEqual | FilterAccordanceCase.ParameterDiffers:
                    return false;
                case FilterAccordanceCase.TargetValueNotEmpty | FilterAccordanceCase.MustBeDifferent | FilterAccordanceCase.ParameterDiffers:
                    return true;
                case FilterAccordanceCase.TargetValueNotEmpty | FilterAccordanceCase.MustBeEqual | FilterAccordanceCase.ParameterUnknown:
                    return false;
                case FilterAccordanceCase.TargetValueNotEmpty | FilterAccordanceCase.MustBeDifferent | FilterAccordanceCase.ParameterUnknown:
                    return true;
                case FilterAccordanceCase.TargetValueEmpty | FilterAccordanceCase.MustBeEqual | FilterAccordanceCase.ParameterEquals:
                    return true;
                case FilterAccordanceCase.TargetValueEmpty | FilterAccordanceCase.MustBeDifferent | FilterAccordanceCase.ParameterEquals:
                    return false;
                case FilterAccordanceCase.TargetValueEmpty | FilterAccordanceCase.MustBeEqual | FilterAccordanceCase.ParameterDiffers:
                    return false;
                case FilterAccordanceCase.TargetValueEmpty | FilterAccordanceCase.MustBeDifferent | FilterAccordanceCase.ParameterDiffers:
                    return true;
                case FilterAccordanceCase.TargetValueEmpty | FilterAccordanceCase.MustBeEqual | FilterAccordanceCase.ParameterUnknown:
                    return true;
                case FilterAccordanceCase.TargetValueEmpty | FilterAccordanceCase.MustBeDifferent | FilterAccordanceCase.ParameterUnknown:
                    return false;
            }

            // All twelve combinations GetFilterAccordanceCase can build are listed above, so this
            // is reached only if that method starts producing another combination.
            throw new ArgumentOutOfRangeException();

        }

        /// <summary>
        /// Checks if <paramref name="component"/> can be passed by <paramref name="filter"/> rage condition
        /// </summary>
        private static bool CheckIsPassedByFilterRange(IComponentInfo component, FilterGroup filter)
        {
            // Components lacking the parameter, or whose value does not parse as a dimensional
            // value, never pass a range filter.
            if (!component.DisplayedParametersValuesByName.TryGetValue(filter.Name, out string parameterValue))
            {
                return false;
            }

            if (!DimValue.TryParse(parameterValue, out var dimValue))
            {
                return false;
            }

            // The value is converted to its standard unit before the inclusive comparison with
            // filter.Min and filter.Max, so those bounds must be expressed in standard units too.
            var parameterValueInStandardUnit = dimValue.ToStandardUnit().Value;
            return parameterValueInStandardUnit >= filter.Min && parameterValueInStandardUnit <= filter.Max;
        }

        private static double ByKeywordScore(IComponentInfo componentInfo, string keyword)
        {
            return CalculateScore(componentInfo, keyword, KeywordScoring);
        }

        private static double ByKeywordPatternScore(IComponentInfo componentInfo, string regexPattern)
        {
            return CalculateScore(componentInfo, regexPattern, RegexPatternScoring);
        }

        /// <summary>
        /// Fields are tried in priority order and the first one with a positive score wins: Name
        /// (score doubled), then Description, then the highest score among all displayed parameter
        /// values.
        /// </summary>
        private static double CalculateScore(IComponentInfo componentInfo, string keyword, Func<string, string, double> scoringFunction)
        {
            double result = 0;
            if (!string.IsNullOrEmpty(componentInfo.Name))
                result = Math.Max(result, PrioritizedFieldMultiplier * scoringFunction(componentInfo.Name, keyword));

            if (result > 0)
                return result;

            if (!string.IsNullOrEmpty(componentInfo.Description))
                result = Math.Max(result, scoringFunction(componentInfo.Description, keyword));

            if (result > 0)
                return result;

            // Parameter values are passed to the scoring function unchecked, unlike Name and
            // Description, which are skipped when null or empty.
            foreach (var parameterValue in componentInfo.DisplayedParametersValuesByName.Values)
                result = Math.Max(result, scoringFunction(parameterValue, keyword));

            return result;
        }

        /// <summary>
        /// Example: keyword "res" scores 2 against "Resistor 10k" (match at index 0) and 1 against
        /// "Chip resistor"; if that text is a Name, CalculateScore doubles these to 4 and 2.
        /// </summary>
        private static double KeywordScoring(string parameterValue, string keyword)
        {
            var index = parameterValue.IndexOf(keyword, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
                return 0;
            if (index != 0)
                return BasicScore;
            return BasicScore * BeginsFromKeywordMultiplier;
        }

        /// <summary>
        /// Patterns built by FilterByKeyword start with '^', so any successful match starts at
        /// index 0 and scores 2 here.
        /// </summary>
        private static double RegexPatternScoring(string parameterValue, string regexPattern)
        {
            var match = Regex.Match(parameterValue, regexPattern, RegexOptions.IgnoreCase);

            if (!match.Success)
                return 0;

            if (match.Index != 0)
                return BasicScore;

            return BasicScore * BeginsFromKeywordMultiplier;
        }

        /// <summary>
        /// Revision search is not offered by this source; callers always receive
        /// NotSupportedException.
        /// </summary>
        public Task<ISearchResultEnumerator> SearchRevisionAsync(RevisionSearchRequest requestParameters)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the in-memory component info from the raw component data and the library details
        /// held by this source.
        /// </summary>
        protected virtual IComponentInfo CreateComponentInfo(ISearchComponentResult searchComponentResult)
        {
            return LocalLibraryHelper.CreateComponentInfo(
                this.libraryRelatedDetails,
                searchComponentResult.ComponentData());
        }
    }
}
