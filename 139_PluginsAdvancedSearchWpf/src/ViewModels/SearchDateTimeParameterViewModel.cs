/*
 * Parses each new display value as a date with DateTime.TryParse, which uses the current culture,
 * and leaves Value unchanged when parsing fails.
 */
using System;

namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    public sealed class SearchDateTimeParameterViewModel : SearchParameterViewModelBase<DateTime>
    {
        protected override void OnDisplayValueChanged(string value)
        {
            DateTime dateTime;
            if (DateTime.TryParse(value, out dateTime))
            {
                this.Value = dateTime;
            }
        }
    }
}
