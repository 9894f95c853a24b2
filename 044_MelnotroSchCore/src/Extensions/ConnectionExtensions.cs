/*
 * Geometry helpers for connections and wires. They remove junctions that share a location, find
 * which segment contains a point, and format a wire's vertices as text for diagnostics.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.DataModel;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.Core.Extensions
{
    public static class ConnectionExtensions
    {
        /// <summary>
        /// Keeps only the first junction at each location, comparing each one with all earlier
        /// ones. For example, junctions at locations A, B, A yield A and then B.
        /// </summary>
        public static IEnumerable<Junction> GetUniqueJunctions(this Connection connection)
        {
            var junctions = connection.GetJunctions();
            for (int i = 0; i < junctions.Count; i++)
            {
                bool isUnique = false;
                var junction = junctions[i];
                for (int j = 0; j < i; j++)
                {
                    if (junction.Location == junctions[j].Location)
                    {
                        // Set when an earlier junction has the same location, so this one is
                        // skipped.
                        isUnique = true;
                        break;
                    }
                }

                // Skip junction that have another one with the same properties
                if (isUnique)
                    continue;

                yield return junction;
            }
        }

        /// <summary>
        /// Returns the zero-based position, in GetSegments order, of the first segment that
        /// contains the point within delta, or -1 if no segment does.
        /// </summary>
        public static int FindSegmentIdx(this Connection connection, Point location, int delta = 1)
        {
            int index = 0;
            foreach (var segment in connection.GetSegments())
            {
                if (segment.Contains(location, delta))
                {
                    return index;
                }

                ++index;
            }

            return -1;
        }

        public static string GetVerticesInfo(this ISchDataWire wire)
        {
            var vertices = wire.GetVertices();
            var verticesInfo = $" {string.Join(",", vertices.GetPoints())} ";
            // The real vertex count is added next to the owner's cached count only when the owner
            // is an ISch_Wire.
            if (wire.GetOwner() is ISch_Wire schWire)
            {
                verticesInfo += $"({vertices.Count()} [real count] vs {schWire.GetState_VerticesCount()} [cached count]) ";
            }
            return verticesInfo;
        }

        public static IEnumerable<Point> GetPoints(this ISchDataVertices vertices)
        {
            // Vertex indices run from 1 to Count inclusive, and Count is read once before the loop
            // starts.
            for (int i = 1, to = vertices.Count(); i <= to; i++)
            {
                yield return vertices.GetLocation(i).ToPoint();
            }
        }
    }
}
