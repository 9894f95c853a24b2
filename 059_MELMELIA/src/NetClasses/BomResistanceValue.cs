/*
 * Wraps an optional resistance figure as a decimal and classifies it against fixed pull, series,
 * bias-term and low-value limits. Implicit conversions to and from decimal? let callers assign or
 * read it like a nullable decimal. A missing value never counts as being within any limit.
 */
using MELMELIA.Common;
namespace MELMELIA.NetClasses
{
    public readonly struct BomResistanceValue
    {
        /// <summary>
        /// Limits are compared directly with the stored decimal. Both the minimum and the maximum
        /// are inclusive, so 1000 and 100000 both count as within the pull range.
        /// </summary>
        internal const int PullResistorMinThreshold = 1000;
        internal const int PullResistorMaxThreshold = 100000;
        internal const int SeriesResistorMaxThreshold = 100000;
        internal const int BiasTermResistorMinThreshold = 30;
        internal const int BiasTermResistorMaxThreshold = 400;
        internal const int LowValueResistorThreshold = 10;

        /// <summary>
        /// Null means no resistance is known. default(BomResistanceValue) also holds null, so it
        /// reports HasValue false.
        /// </summary>
        private readonly decimal? m_resistance;

        public bool HasValue => m_resistance.HasValue;
        /// <summary>
        /// Nullable.Value throws InvalidOperationException when empty, so every reader below tests
        /// HasValue first.
        /// </summary>
        public decimal Value => m_resistance.Value;

        private BomResistanceValue(decimal? resistance)
        {
            m_resistance = resistance;
        }

        /// <summary>
        /// A null decimal? converts to a missing value rather than throwing.
        /// </summary>
        public static implicit operator BomResistanceValue(decimal? resistance)
        {
            return new BomResistanceValue(resistance); 
        }

        public static implicit operator decimal?(BomResistanceValue resistance)
        {
            return resistance.m_resistance;
        }

        public bool IsWithinPullResistorThreshold => CompareToPullResistorThreshold() == RangeComparison.WithinRange;
        /// <summary>
        /// The series check has only an upper bound, so 0 passes. A missing value gives false
        /// through the short-circuiting &amp;&amp;.
        /// </summary>
        public bool IsWithinSeriesResistorThreshold => HasValue && Value <= SeriesResistorMaxThreshold;
        public bool IsWithinBiasTermResistorThreshold => CompareToBiasTermResistorThreshold() == RangeComparison.WithinRange;
        public bool IsWithinLowValueResistorThreshold => HasValue && Value <= LowValueResistorThreshold;

        /// <summary>
        /// The missing case is tested first so Value is never read on null. For example, 470 is
        /// below 1000 and gives BelowThreshold, 4700 gives WithinRange, and 220000 gives
        /// AboveThreshold.
        /// </summary>
        public RangeComparison CompareToPullResistorThreshold()
        {
            if (!HasValue)
            {
                return RangeComparison.MissingValue;
            }

            if (Value < PullResistorMinThreshold)
            {
                return RangeComparison.BelowThreshold;
            }

            if (Value > PullResistorMaxThreshold)
            {
                return RangeComparison.AboveThreshold;
            }

            return RangeComparison.WithinRange;
        }

        /// <summary>
        /// Same order as the pull comparison but with the 30..400 band. For example, 470 gives
        /// AboveThreshold, while 30 and 400 both give WithinRange.
        /// </summary>
        public RangeComparison CompareToBiasTermResistorThreshold()
        {
            if (!HasValue)
            {
                return RangeComparison.MissingValue;
            }

            if (Value < BiasTermResistorMinThreshold)
            {
                return RangeComparison.BelowThreshold;
            }

            if (Value > BiasTermResistorMaxThreshold)
            {
                return RangeComparison.AboveThreshold;
            }

            return RangeComparison.WithinRange;
        }
    }
}
