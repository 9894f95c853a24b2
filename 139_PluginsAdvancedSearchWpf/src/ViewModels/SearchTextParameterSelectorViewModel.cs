/*
 * Copies DisplayValue into the string Value unchanged each time it changes, with no parsing.
 */
namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    public sealed class SearchTextParameterSelectorViewModel : SearchParameterSelectorViewModelBase<string>
    {
        protected override void OnDisplayValueChanged(string value)
        {
            this.Value = this.DisplayValue;
        }
    }
}
