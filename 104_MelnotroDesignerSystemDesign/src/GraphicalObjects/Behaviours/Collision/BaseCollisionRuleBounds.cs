/*
 * Shared base for collision rules that compare two sets of rectangular bounds. A derived rule
 * supplies a provider delegate that picks the current collider's bounds given the other collider.
 * Its Check override gathers both sides and calls the protected Check, which tests every pair and
 * collects the overlaps into a CollisionRuleResult. The three settable properties decide which
 * pairs count.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public abstract class BaseCollisionRuleBounds : CollisionRule
    {
        #region Constructors

        protected BaseCollisionRuleBounds(
            System.Func<ColliderBehaviour, ColliderBehaviour, IEnumerable<Bounds>> boundsProvider)
        {
            BoundsProvider = boundsProvider;
        }

        #endregion Constructors

        #region Properties

        protected System.Func<ColliderBehaviour, ColliderBehaviour, IEnumerable<Bounds>> BoundsProvider { get; }
        /// <summary>
        /// Tolerance passed to IsHorizontal and IsVertical; it only has an effect while
        /// UseLineIntersection is on.
        /// </summary>
        public double LineIntersectionTolerance { get; set; } = 4;

        /// <summary>
        /// When true, a pair in which one bounds is horizontal and the other vertical is skipped,
        /// so crossings of perpendicular lines are not reported.
        /// </summary>
        public bool UseLineIntersection { get; set; }

        /// <summary>
        /// When false, intersections for which IsEmpty is true are dropped; when true they count as
        /// collisions.
        /// </summary>
        public bool UseVertexIntersections { get; set; }

        #endregion Properties

        #region Methods

        public IEnumerable<Bounds> GetBounds(ColliderBehaviour current, ColliderBehaviour other)
        {
            return BoundsProvider(current, other);
        }

        protected CollisionRuleResult Check(IEnumerable<Bounds> bounds1, IEnumerable<Bounds> bounds2)
        {
            var fg = new List<Bounds>();

            // Both sequences are materialized once, since the inner loop would otherwise
            // re-enumerate bounds2 for each outer item, and the arrays are handed to the result as
            // the original bounds.
            var b1 = bounds1.ToArray();
            var b2 = bounds2.ToArray();
            foreach (var item in b1)
            {
                foreach (var sItem in b2)
                {
                    if (UseLineIntersection && ((item.IsHorizontal(LineIntersectionTolerance) && sItem.IsVertical(LineIntersectionTolerance))
                                                || (item.IsVertical(LineIntersectionTolerance) && sItem.IsHorizontal(LineIntersectionTolerance))))
                    {
                        continue;
                    }

                    var intersection = item.GetIntersection(sItem);
                    // A null intersection means the pair does not overlap at all.
                    if (intersection != null)
                    {
                        if (!UseVertexIntersections && intersection.IsEmpty())
                        {
                            continue;
                        }
                        fg.Add(intersection);
                    }
                }
            }

            // An empty list yields a result of type Include; any entry makes it CollisionDetected.
            return new CollisionRuleResult(fg.ToArray(), b1, b2);
        }

        #endregion Methods
    }
}
