namespace Melnotro.SimData.DocumentViews.Common {
    /// <summary>
    /// Class to hold a measurement value with its corresponding display name based on magnitude (kilo, mili, micro, etc.)
    /// </summary>
    internal class MeasurementValue {
        /// <summary>
        /// Multiplier for the unit; DisplayName is the suffix shown after a scaled number and
        /// matched when parsing text.
        /// </summary>
        public double Value { get; set; }

        public string DisplayName { get; set; }

        public MeasurementValue(double value, string displayName) {
            this.Value = value;
            this.DisplayName = displayName;
        }
    }
}
