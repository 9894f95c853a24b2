/*
 * Supplies a single shared PrimitivesDefaultsViewModel for views to bind to.
 */
using Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>
    /// Represents view model locator.
    /// </summary>
    public static class ViewModelLocator
    {
        private static PrimitivesDefaultsViewModel primitiveDefaultsViewModel;

        public static PrimitivesDefaultsViewModel PrimitivesDefaultsViewModel
        {
            get
            {
                // The view model is created on first access, and later reads return the same
                // instance.
                var viewModel = primitiveDefaultsViewModel ?? (primitiveDefaultsViewModel = new PrimitivesDefaultsViewModel());
                return viewModel;
            }
        }
    }
}
