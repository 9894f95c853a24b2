/*
 * Outcome of one rule check: a result type plus the intersections and the bounds that produced
 * them. Results built from intersections take their type from whether any were found. Fixed
 * results use shared static instances.
 */
using System;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    /// <summary>
    /// Represents result of intersection rule test
    /// </summary>
    public class CollisionRuleResult
    {
        #region Fields

        static readonly Bounds[] EmptyBounds = new Bounds[0];
        /// <summary>
        /// Shared instances; their OriginalBounds1 and OriginalBounds2 stay null.
        /// </summary>
        static readonly CollisionRuleResult exclude = new CollisionRuleResult(CollisionRuleResultType.Exclude);
        static readonly CollisionRuleResult include = new CollisionRuleResult(CollisionRuleResultType.Include);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Intersections is set to the shared empty array so it is never null, but both original
        /// bounds arrays are left null.
        /// </summary>
        public CollisionRuleResult(CollisionRuleResultType resultType)
        {
            Type = resultType;
            Intersections = EmptyBounds;
        }

        public CollisionRuleResult(Bounds[] intersections, Bounds[] original1, Bounds[] original2)
        {
            OriginalBounds1 = original1;
            OriginalBounds2 = original2;
            // Null or zero-length intersections give Include rather than CollisionDetected.
            if (intersections != null && intersections.Length > 0)
            {
                Intersections = intersections;
                Type = CollisionRuleResultType.CollisionDetected;
            }
            else
            {
                Intersections = EmptyBounds;
                Type = CollisionRuleResultType.Include;
            }
        }

        #endregion Constructors

        #region Properties

        public static CollisionRuleResult Exclude
        {
            get { return exclude; }
        }

        public static CollisionRuleResult Include
        {
            get { return include; }
        }

        public Bounds[] Intersections { get; }
        public Bounds[] OriginalBounds1 { get; }
        public Bounds[] OriginalBounds2 { get; }
        public CollisionRuleResultType Type { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Despite the name, passing no intersections returns a result of type Include, because the
        /// constructor decides the type.
        /// </summary>
        public static CollisionRuleResult CollisionDetected(Bounds[] intersections, Bounds[] originalBounds1,
            Bounds[] originalBounds2)
        {
            return new CollisionRuleResult(intersections, originalBounds1, originalBounds2);
        }

        #endregion Methods
    }
}
