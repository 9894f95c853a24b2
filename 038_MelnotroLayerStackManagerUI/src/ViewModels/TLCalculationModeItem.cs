/*
 * Pairs a TLCalculationMode value with a display name read from the enum's description, for
 * binding in lists.
 */
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class TLCalculationModeItem
    {
        public TLCalculationModeItem(TLCalculationMode value)
        {
            Value = value;
        }

        public TLCalculationMode Value { get; }

        public string DisplayName => Value.GetEnumDescription();
    }
}
