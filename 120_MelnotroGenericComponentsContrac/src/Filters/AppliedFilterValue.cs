namespace Melnotro.GenericComponents.Contracts.Filters
{
    /// <summary>
    /// Represents filter value that should be applied to filter markup
    /// </summary>
    public class AppliedFilterValue
    {
        public string Value { get; }
        
        /// <summary>
        /// Holds one raw value string, and that string is also its text form.
        /// </summary>
        public AppliedFilterValue(string value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
