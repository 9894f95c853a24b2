/*
 * A breadcrumb value tied to one filter group and value. Cancelling it unselects that value and
 * reapplies the filters. Clicking it navigates to the filter. Both go through the shared executor.
 * For range crumbs, the stored value is ParameterFilterValue.Empty.
 */
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps
{
    public class FilterValueCrumpViewModel : CrumpValueViewModel
    {
        private readonly BreadcrumpsCommandsExecutor commandsExecutor;
        private readonly FilterGroup filter;
        private readonly ParameterFilterValue value;

        public FilterValueCrumpViewModel(FilterGroup filter, ParameterFilterValue value, string valueText, BreadcrumpsCommandsExecutor commandsExecutor) : base(valueText)
        {
            this.filter = filter;
            this.value = value;
            this.commandsExecutor = commandsExecutor;
        }

        protected override void CancelExecute()
        {
            // A new FilterInfo is built on every call from the stored group and value.
            commandsExecutor.UnselectFilter(new FilterInfo(filter, value));
        }

        protected override void ClickExecute()
        {
            commandsExecutor.GotoFilter(new FilterInfo(filter, value));
        }
    }
}
