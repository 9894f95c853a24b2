/*
 * Wraps the filters found by a search together with a loading flag. The public constructor always
 * gives a finished result, while the shared Empty and InProgress instances carry no filters.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.GenericComponents.Contracts.Filters
{
    public class FiltersResult
    {
        public static readonly FiltersResult Empty = new FiltersResult(false, Enumerable.Empty<Filter>());
        public static readonly FiltersResult InProgress = new FiltersResult(true, Enumerable.Empty<Filter>());

        /// <summary>
        /// Indicates that search is in progress and some filters might be missing
        /// </summary>
        public bool IsLoading { get; }

        public IReadOnlyCollection<Filter> Filters { get; }

        public FiltersResult(IEnumerable<Filter> filters)
            : this(false, filters)
        {
        }
        
        private FiltersResult(bool isLoading, IEnumerable<Filter> filters)
        {
            IsLoading = isLoading;
            // Copies the sequence into a new list, so later changes to the source do not show up
            // in Filters. A null sequence throws here.
            Filters = new List<Filter>(filters);
        }
    }
}
