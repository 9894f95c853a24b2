namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Wraps the provided point as a pair of <see cref="ICoord"/> values into "coordpoint" type.
    /// </summary>
    public interface ICoordPoint
    {
        /// <summary>
        /// Returns a coordinate in X axis.
        /// </summary>
        ICoord X { get; }

        /// <summary>
        /// Returns a coordinate in Y axis.
        /// </summary>
        ICoord Y { get; }
    }
}
