/*
 * Extension helpers for rectangle and point geometry: they find a rectangle's midpoint, list its
 * four corners in a fixed order, pick the nearest of several points to a given point, and put a
 * rectangle's two stored locations into positive-slope order. A caller can feed GetCorners
 * straight into GetClosestPoint to find the corner nearest a point.
 */
using Basic;
using rt_basic;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    internal static class GeometryHelper
    {
        /// <summary>
        /// Each coordinate is the average of the rectangle's two opposite edges, so it does not
        /// matter which edge holds the larger value.
        /// </summary>
        internal static TLocation GetCenter(this TCoordRect rect)
        {
            return new TLocation
            {
                X = (rect.Left + rect.Right) / 2,
                Y = (rect.Top + rect.Bottom) / 2,
            };
        }

        /// <summary>
        /// Points are ranked by distance from fromPoint with OrderBy, which keeps input order on
        /// ties, so the earliest of several equally near points wins; First throws
        /// InvalidOperationException when points is empty.
        /// </summary>
        internal static TLocation GetClosestPoint(this TLocation fromPoint, IEnumerable<TLocation> points)
        {
            return points
                .Select(p => new {p, dist = Utils.GeometryUtils.GetDistanceBetweenLocations(fromPoint, p)})
                .OrderBy(x => x.dist)
                .Select(x => x.p)
                .First();
        }

        internal static IEnumerable<TLocation> GetCorners(this TCoordRect rect)
        {
            //bottom left
            yield return new TLocation
            {
                X = rect.Left,
                Y = rect.Bottom
            };
            //top left
            yield return new TLocation
            {
                X = rect.Left,
                Y = rect.Top
            };
            //top right
            yield return new TLocation
            {
                X = rect.Right,
                Y = rect.Top
            };
            //bottom right
            yield return new TLocation
            {
                X = rect.Right,
                Y = rect.Bottom
            };
        }

        /// <summary>
        /// Hands both stored locations by ref to the shared utility, which reorders them into
        /// positive-slope form, and returns the adjusted rectangle.
        /// </summary>
        internal static TCoordRect ConvertToPositiveSlope(this TCoordRect rect)
        {
            Utils.GeometryUtils.ConvertToPositiveSlope(ref rect.Location1, ref rect.Location2);
            return rect;
        }
    }
}
