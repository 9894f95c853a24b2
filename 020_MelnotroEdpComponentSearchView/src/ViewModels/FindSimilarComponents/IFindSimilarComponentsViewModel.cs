/*
 * Contract for the find-similar view model. It exposes the component being matched and whether a
 * models filter is offered. It also has a toggle for showing more technical filters, together with
 * the filters currently visible, and returns the applied filters as a list of FilterGroup.
 */
using Melnotro.Controls.Wpf;
using System.Collections.Generic;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public interface IFindSimilarComponentsViewModel
    {
        ComponentViewModel ComponentViewModel { get; }

        bool IsModelsFilterAvailable { get; }

        bool IsShowMoreTechnicalFilters { get; set; }

        IEnumerable<ParameterFilterViewModel> VisibleTechnicalFilters { get; }

        List<FilterGroup> GetAppliedFilters();
    }    
}
