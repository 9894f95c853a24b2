/*
 * Reorders the crossover points of each wire segment by their distance from the segment's first
 * vertex. List.Sort comparers receive only the two indices, so the wire, the current segment index
 * and the first vertex sit in static fields. OrderCrossOverArray sets these fields and
 * SortVertically and SortHorizontally read them, which means the comparers give meaningful results
 * only during that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class WireUtils
    {
        private static IWire currentWire;
        private static int vertexIndex;
        private static TLocation v1, v2;

        public static void OrderCrossOverArray(IWire wire)
        {
            currentWire = wire;
            var crossOvers = wire.GetState_CrossOversArray();
            try
            {
                var verticesCount = wire.GetState_VerticesCount();
                // Vertices and crossover indices are 1-based. Segment i runs from vertex i to
                // vertex i+1, so a wire with n vertices has n-1 segments.
                for (vertexIndex = 1; vertexIndex < verticesCount; vertexIndex++)
                {
                    v1 = wire.GetState_Vertex(vertexIndex);
                    v2 = wire.GetState_Vertex(vertexIndex + 1);

                    var crossOverCount = crossOvers.GetState_SegmentCrossOverCount(vertexIndex);
                    var indices = new List<int>(Enumerable.Range(1, crossOverCount));
                    // Only vertical and horizontal segments are sorted; diagonal segments keep
                    // their stored order.
                    if (v1.X == v2.X)
                    {   // sort vertically
                        indices.Sort(SortVertically);
                    }
                    else if (v1.Y == v2.Y)
                    {   // sort horizontally
                        indices.Sort(SortHorizontally);
                    }

                    var points = new LocationArray();
                    foreach (var i in indices)
                    {
                        points.AddLocation(crossOvers.GetState_SegmentCrossOverAt(vertexIndex, i));
                    }

                    // view LocationArray as List and copy its items
                    crossOvers.SetState_SegmentCrossOverCount(vertexIndex, 0);
                    for (var i = 1; i <= points.GetLocationCount(); i++)
                    {
                        crossOvers.SetState_SegmentCrossOverCount(vertexIndex,
                            crossOvers.GetState_SegmentCrossOverCount(vertexIndex) + 1);
                        crossOvers.SetState_SegmentCrossOverAt(vertexIndex,
                            crossOvers.GetState_SegmentCrossOverCount(vertexIndex), points.GetLocation(i));
                    }
                }
            }
            finally
            {
                currentWire = null;
            }
        }

        private static int SortVertically(int x, int y)
        {
            var pointX = currentWire.GetState_CrossOversArray().GetState_SegmentCrossOverAt(vertexIndex, x);
            var pointY = currentWire.GetState_CrossOversArray().GetState_SegmentCrossOverAt(vertexIndex, y);
            // For example, with v1.Y = 100 and crossovers at Y = 300 and Y = 150, the distances
            // are 200 and 50, so the point at 150 sorts first.
            if (Math.Abs(pointX.Y - v1.Y) < Math.Abs(pointY.Y - v1.Y))
            {
                return -1;
            }
            if (Math.Abs(pointX.Y - v1.Y) > Math.Abs(pointY.Y - v1.Y))
            {
                return 1;
            }
            return 0;
        }

        private static int SortHorizontally(int x, int y)
        {
            var pointX = currentWire.GetState_CrossOversArray().GetState_SegmentCrossOverAt(vertexIndex, x);
            var pointY = currentWire.GetState_CrossOversArray().GetState_SegmentCrossOverAt(vertexIndex, y);
            // Same rule applied along X for horizontal segments; equal distances compare as 0.
            if (Math.Abs(pointX.X - v1.X) < Math.Abs(pointY.X - v1.X))
            {
                return -1;
            }
            if (Math.Abs(pointX.X - v1.X) > Math.Abs(pointY.X - v1.X))
            {
                return 1;
            }
            return 0;
        }
    }
}
