/*
 * Copies a component view model's Name once at construction, so later changes to that name are not
 * reflected here.
 */
using Melnotro.Edp.ComponentSearch.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View
{
    public class SimilarSearchCrumpViewModel
    {
        public string CompomnentName { get; } 

        public SimilarSearchCrumpViewModel(ComponentViewModel component)
        {
            CompomnentName = component.Name;
        }
    }
}
