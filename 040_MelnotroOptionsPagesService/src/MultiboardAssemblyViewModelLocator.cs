/*
 * Holds one design-time multiboard tree view model, created once when the locator is constructed.
 */
using Melnotro.OptionsPages.Service.ViewModels.MutliboardAssembly;
using System.ComponentModel.Composition;

namespace Melnotro.OptionsPages.Service
{
    public class MultiboardAssemblyViewModelLocator
    {
        public MultiboardTreeViewModel MultiboardTreeViewModelDesignMode { get; } = new MutiboardTreeViewModelDesignMode();
    }
}
