/*
 * Small routing helpers: picking a side from one point toward another, and a switch for the new
 * router that is read only once.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Extensions;

namespace Melnotro.Sch.Core.Router {
    public static class RouterUtils {
        public static Orientations GetOrientation(Design.Point pointSrc, Design.Point pointDst) {
            // Equal X picks a vertical side, eBottom when the source Y is at least the destination
            // Y and eTop otherwise, so (0,10) to (0,0) gives eBottom, and so do identical points.
            if (pointSrc.X == pointDst.X)
                return pointSrc.Y >= pointDst.Y ? Orientations.eBottom : Orientations.eTop;
            return pointSrc.X >= pointDst.X ? Orientations.eLeft : Orientations.eRight;
        }

        public static void PrintSolution(List<Design.Point> points, Solutions solutions) {
        }

        public static void PrintObstacles(Dictionary<Design.Point, int> obstacles) {
        }

        /// <summary>
        /// Resolved once per process on first use, and false when no feature service resolves.
        /// </summary>
        private static readonly Lazy<bool> newRouterEnabled = new Lazy<bool>(() => IoCProvider.Resolve<RT_ProductFeatureInterfaces.ISchematicFeatures>()?.UseNewRouter() ?? false);
        public static bool NewRouterEnabled() {
            return newRouterEnabled.Value;
        }
    }
}
