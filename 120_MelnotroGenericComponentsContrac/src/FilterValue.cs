/*
 * Holds one filter option a user can pick: the text to show, the raw value and an optional typed
 * value. ToString returns the display text, which is what Filter.ToString joins.
 */
namespace Melnotro.GenericComponents.Contracts
{
    public class FilterValue
    {
        public string DisplayText { get; }
        public string Value { get; }
        public string TypedValue { get; }
        public string Unit { get; }

        /// <summary>
        /// False for values built with the two-argument constructor, because TypedValue is never
        /// set there.
        /// </summary>
        public bool HasTypedValue => !string.IsNullOrEmpty(TypedValue);

        public FilterValue(string displayText, string value)
        {
            DisplayText = displayText;
            Value = value;
        }

        public FilterValue(string displayText, string value, string typedValue)
        {
            DisplayText = displayText;
            TypedValue = typedValue;
            Value = value;
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
