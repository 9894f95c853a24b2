/*
 * Placeholder suggestion item shown while suggestions load; it cannot be selected.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.SearchBox.ViewModels
{
    using Common.Controls;

    public class WaitViewModel : ISuggestionItem
    {

        public bool CanSelect => false;
    }
}
