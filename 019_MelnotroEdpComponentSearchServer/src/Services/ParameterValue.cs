/*
 * Text value with an optional count.
 */
namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    public sealed class ParameterValue
    {
        public string Value { get; }

        /// <summary>
        /// Stays null when the single-argument constructor is used.
        /// </summary>
        public long? Count { get; }

        public ParameterValue(string value)
        {
            this.Value = value;
        }

        public ParameterValue(string value, long count)
        {
            this.Value = value;
            this.Count = count;
        }
    }
}
