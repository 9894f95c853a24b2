/*
 * Finds a wire's longest straight segment by comparing the distances between consecutive vertices,
 * and returns the segment's two end vertices.
 */
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.Extensions
{
    public static class WireExtensions
    {
        public static (TLocation prev, TLocation current) FindLongestSegment(this IWire wire)
        {
            var vertices = wire.GetState_VerticesCount();

            var maxLength = 0d;
            // When no segment is longer than zero, maxIndex stays 0 and the segment between
            // vertices 0 and 1 is returned.
            var maxIndex = 0;

            for (var i = 1; i < vertices; i++)
            {
                var length = Base.GeomUtils.CalculateDistance(wire.GetState_Vertex(i), wire.GetState_Vertex(i + 1));
                // The strict comparison keeps the first of several equally long segments.
                if (length > maxLength)
                {
                    maxLength = length;
                    maxIndex = i;
                }
            }

            return (wire.GetState_Vertex(maxIndex), wire.GetState_Vertex(maxIndex + 1));
        }
    }
}
