/*
 * Records category use by unique id and picks the recently used categories out of a given set of
 * category view models.
 */
using System.Collections.Generic;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.Search.Common.View.Services
{
    public interface IRecentCategoriesService
    {
        void RegisterCategoryUsage(string uniqueId);
        IEnumerable<CategoryViewModel> GetRecentCategories(IEnumerable<CategoryViewModel> source);
    }
}
