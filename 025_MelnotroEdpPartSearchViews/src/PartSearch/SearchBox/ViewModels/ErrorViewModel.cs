/*
 * Suggestion entry that carries an error message; CanSelect is always false, marking it as an
 * entry that cannot be selected.
 */
using Melnotro.Edp.PartSearch.Views.Common.Controls;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.SearchBox.ViewModels
{
    public class ErrorViewModel : ISuggestionItem
    {
        public bool CanSelect => false;

        public string ErrorMessage { get; set; }

        public ErrorViewModel(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }
    }
}
