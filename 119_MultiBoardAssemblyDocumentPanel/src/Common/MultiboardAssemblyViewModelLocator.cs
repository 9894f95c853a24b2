/*
 * Factories for the assembly tree view model: one returns a plain AssemblyTreeViewModel, the other
 * an AssemblyTreeViewModelDesignMode instance typed as the base class.
 */
using MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree;

namespace MultiBoardAssembly.DocumentPanel.Common
{
    public static class MultiboardAssemblyViewModelLocator
    {
        public static AssemblyTreeViewModel CreateMultiboardTreeViewModelDesignMode()
        {
            return new AssemblyTreeViewModelDesignMode();
        }

        public static AssemblyTreeViewModel CreateMultiboardTreeViewModel()
        {
            return new AssemblyTreeViewModel();
        }
    }
}
