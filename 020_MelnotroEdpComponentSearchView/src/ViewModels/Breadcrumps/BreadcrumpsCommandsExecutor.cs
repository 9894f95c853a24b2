/*
 * Carries out breadcrumb actions on the owning search view model: clearing the keyword, putting a
 * keyword back into the search box, unselecting a filter value and navigating to a filter. The
 * actions that change the query rerun filtering on the current category context without awaiting
 * it. Those steps are skipped when there is no current category context.
 */
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps
{
    public class BreadcrumpsCommandsExecutor
    {
        private readonly ComponentSearchViewModel componentSearchViewModel;

        public BreadcrumpsCommandsExecutor(ComponentSearchViewModel componentSearchViewModel)
        {   
            this.componentSearchViewModel = componentSearchViewModel;
        }

        public void ResetKeyword()
        {
            componentSearchViewModel.SearchBoxViewModel.ClearFilter();
            // The filtering task is not awaited, so this method returns before the rerun finishes.
            componentSearchViewModel.CurrentCategoryContext?.SearchContextViewModel.ApplyFiltersAsync().ConfigureAwait(false);
        }

        public void FocusOnSearchbox(KeywordValueCrumpViewModel crump)
        {
            // The text is set before focusing, so the box already holds the crumb's value when it
            // receives focus.
            componentSearchViewModel.SearchBoxViewModel.SearchText = crump.Value;
            componentSearchViewModel.SearchBoxViewModel.FocusOnSearchText();
        }

        public void UnselectFilter(FilterInfo info)
        {
            var context = componentSearchViewModel.CurrentCategoryContext;
            // Unselecting comes before the rerun so that filtering sees the reduced selection.
            context?.ParameterFilters.UnselectFilter(info);
            context?.SearchContextViewModel.ApplyFiltersAsync().ConfigureAwait(false);
        }

        public void GotoFilter(FilterInfo info)
        {
            componentSearchViewModel.CurrentCategoryContext?.ParameterFilters.NavigateTo(info);
        }
    }
}
