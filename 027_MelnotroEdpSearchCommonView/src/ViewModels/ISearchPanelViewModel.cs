/*
 * Lets callers expand a panel's filters and report that the panel got focus.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public interface ISearchPanelViewModel
    {
        void ExpandFiltersPanel();
        void NotifyPanelGotFocus();
    }
}
