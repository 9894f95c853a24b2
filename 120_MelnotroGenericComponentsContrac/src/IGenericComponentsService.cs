using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.GenericComponents.Contracts.Filters;

namespace Melnotro.GenericComponents.Contracts
{
    /// <summary>
    /// Represents Generic Component service that allows to get available for given component type filter parameters
    /// </summary>
    public interface IGenericComponentsService
    {
        /// <summary>
        /// Indicates if Generic Component service provides filters data
        /// </summary>
        bool IsAvailable { get; }

        /// <summary>
        /// Indicates if filters search operation is in progress
        /// </summary>
        bool IsFiltersLoading { get; }

        /// <summary>
        /// Task that completes as soon as filters are searched
        /// </summary>
        Task FiltersLoadingTask { get; }

        /// <summary>
        /// Error message preventing getting filters. Null if no error
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Gets filters available for given component type
        /// </summary>
        IReadOnlyCollection<Filter> GetFilters(string componentType);
    }
}
