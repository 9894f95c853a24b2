namespace Melnotro.SimData.DocumentViews.Common {
    /// <summary>
    /// Kinds of measurements taken on a wave.
    /// </summary>
    public enum WaveMeasurementType {
        /// <summary>
        /// Explicit values keep each kind's number fixed if members are reordered or new ones are
        /// added.
        /// </summary>
        RiseTime = 0,
        FallTime = 1,
        Min = 2,
        Max = 3,
        BaseLine = 4,
        TopLine = 5
    }
}
