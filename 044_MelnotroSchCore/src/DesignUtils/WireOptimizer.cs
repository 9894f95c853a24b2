/*
 * Wraps a connection to run its own Optimize and to list its path locations.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.DesignUtils;

public class WireOptimizer
{
    private readonly Connection connection;

    public WireOptimizer(Connection connection)
    {
        this.connection = connection;
    }

    public bool Optimize()
    {
        return connection.Optimize();
    }
            
    public IEnumerable<Point> GetSimplePath()
    {
        var path = connection.GetPath();
        if (path.Count == 0)
        {
            //topology doesn't exist
            yield break;
        }
        // Consecutive junctions at the same location collapse to one point: locations A, A, B, B,
        // A yield A, B, A.
        yield return path[0].Location;
        for (var i = 1; i < path.Count; i++)
        {
            if (path[i].Location != path[i - 1].Location)
            {
                yield return path[i].Location;
            }
        }
    }
}
