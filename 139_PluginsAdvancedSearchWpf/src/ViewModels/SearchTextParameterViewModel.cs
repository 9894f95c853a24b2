/*
 * Keeps the string Value equal to DisplayValue whenever DisplayValue changes, without parsing.
 */
namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    public sealed class SearchTextParameterViewModel : SearchParameterViewModelBase<string>
    {
        protected override void OnDisplayValueChanged(string value)
        {
            this.Value = this.DisplayValue;
        }
    }
}
