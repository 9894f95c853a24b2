/*
 * Carries the outcome of a path search: the route's corner points and whether obstacles were
 * ignored to produce it, both set once in the constructor.
 */
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    public class PathFindResult
    {
        public PathFindResult(bool ignoredObstacles, IEnumerable<CornerPointItem> path)
        {
            IgnoredObstacles = ignoredObstacles;
            Path = path;
        }

        public bool IgnoredObstacles { get; }

        public IEnumerable<CornerPointItem> Path { get; }
    }
}
