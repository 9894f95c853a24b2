/*
 * Static helpers that turn collision and layout data into text, plus a process-wide flag that any
 * caller can read or set. WriteBounds and the Rect[] overload of WriteLine share one format: each
 * array element becomes an "(index:value)" pair, and the pairs are joined with commas. The
 * collider-pair overload can be narrowed to one pair of containers by giving two expected ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;

namespace Melnotro.Designer.SystemDesign.Helpers
{
    public static class DebugHelper
    {
        #region Properties

        /// <summary>
        /// Static, so one value is shared by every caller in the process.
        /// </summary>
        public static bool DebugFlag1 { get; set; }

        #endregion

        #region Methods

        public static void WriteLine(OrthogonalLinePath path)
        {
        }

        public static void WriteLine(IEnumerable<CornerPointItem> path)
        {
        }

        public static void WriteLine(string title, IEnumerable<DrawingDocumentItem> items)
        {
        }

        public static void WriteLine(IEnumerable<CollisionPoint> collisionPoints)
        {
        }

        public static void WriteLine(Type type1, Type type2, ColliderBehaviour collider1, ColliderBehaviour collider2, Bounds[] bounds1)
        {
        }

        public static void WriteLine(ColliderBehaviour collider1, ColliderBehaviour collider2, CollisionRule excludeRule, int expectedId1 = 0, int expectedId2 = 0)
        {
            // The filter is active only when both expected ids are positive. If either one keeps
            // its default of 0, every collider pair passes.
            if (expectedId1 > 0 && expectedId2 > 0)
            {
                // While the filter is active, the ids must match in order: collider1 against
                // expectedId1 and collider2 against expectedId2. A swapped pair stops here.
                if (expectedId1 != collider1.Container.Id ||
                    expectedId2 != collider2.Container.Id)
                    return;
            }
        }

        public static void WriteLine(ObstacleData obstacle)
        {
        }

        public static void WriteLine(IEnumerable<ObstacleData> obstacles)
        {
        }

        private static string WriteBounds(Bounds[] bounds)
        {
            // The element's own ToString supplies each value. For example, two bounds give
            // "(0:…),(1:…)", an empty array gives an empty string, and a null array makes Select
            // throw.
            return string.Join(",", bounds.Select((b, index) => string.Format("({0}:{1})", index, b)));
        }

        public static string WriteLine(Rect[] bounds)
        {
            // Uses the same "(index:value)" format as WriteBounds, for WPF Rect values, and
            // returns the joined text.
            return string.Join(",", bounds.Select((b, index) => string.Format("({0}:{1})", index, b)));
        }

        #endregion
    }
}
