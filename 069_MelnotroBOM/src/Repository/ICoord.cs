namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Wraps the provided <see cref="int"/> value into a "coord" type.
    /// </summary>
    public interface ICoord
    {
        /// <summary>
        /// Returns a coord value.
        /// </summary>
        int AsCoord();

        /// <summary>
        /// Returns a metric value.
        /// </summary>
        double AsMetric();

        /// <summary>
        /// Returns an imperial value.
        /// </summary>
        double AsImperial();
    }
}
