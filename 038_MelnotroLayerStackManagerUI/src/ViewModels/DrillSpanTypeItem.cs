/*
 * Wraps a DrillSpanType value for list binding and pairs it with a display name read from the
 * enum's description by GetEnumDescription.
 */
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpanTypeItem
    {
        public DrillSpanTypeItem(DrillSpanType value)
        {
            Value = value;
        }

        public DrillSpanType Value { get; }

        public string DisplayName => Value.GetEnumDescription();
    }
}
