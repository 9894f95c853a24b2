/*
 * Parses each new display value with Boolean.TryParse and updates Value only on success, so text
 * other than true or false keeps the previous value.
 */
using System;

namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    public sealed class SearchBoolParameterViewModel : SearchParameterViewModelBase<bool>
    {
        protected override void OnDisplayValueChanged(string value)
        {
            bool val;

            if (Boolean.TryParse(value, out val))
            {
                this.Value = val;
            }
        }
    }
}
