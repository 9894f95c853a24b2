/*
 * Copies a run of polygon vertices into a location array.
 */
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class LocationArrayUtils
    {
        /// <summary>
        /// The array is reset, then vertices from startIndex up to the smaller of the vertex count
        /// and startIndex + locationsToCopy - 1 are added, both ends inclusive. For example, start
        /// 1 with 3 to copy gives indices 1, 2 and 3.
        /// </summary>
        public static void CopyPolyToVertexArray(Rt_Schematic.ISch_Polygon polygon, LocationArray vertexArray, int startIndex, int locationsToCopy)
        {
            vertexArray.SetState_Default(false);
            for (int i = startIndex; i <= System.Math.Min(polygon.GetState_VerticesCount(), startIndex + locationsToCopy - 1); ++i)
            {
                vertexArray.AddLocation(polygon.GetState_Vertex(i));
            }
        }
    }
}
