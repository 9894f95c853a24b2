/*
 * Describes a routing area with a Grid value, X and Y bounds, and a point-in-range test.
 */
namespace Melnotro.Sch.Core.Router
{
    public interface IRouteCanvas
    {
        int Grid { get; }

        int MinX { get; }

        int MaxX { get; }

        int MinY { get; }

        int MaxY { get; }

        bool IsInRange(int x, int y);
    }
}
