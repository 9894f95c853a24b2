/*
 * Evaluates a set of collision rules between this collider and another. The constructor puts rules
 * that are not bounds rules first and bounds rules last. GetCollisions runs them in that order and
 * keeps one CollisionPoint for each rule that detects a collision. Any Exclude result discards
 * everything collected and returns an empty array. IsCollisionExcluded asks only whether some rule
 * whose name is not in the given list excludes the pair. Bounds comes from the container, and
 * GetBounds joins the bounds that each bounds rule supplies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.Implementation.Math.QuadTree;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{    
    public class ColliderBehaviour : BehaviourBase, IHasBounds
    {
        private static readonly Bounds[] EmptyBounds = new Bounds[0];
        /// <summary>
        /// Shared empty result returned when a rule excludes the pair, so no new array is allocated
        /// for that case.
        /// </summary>
        private static readonly CollisionPoint[] EmptyPoints = new CollisionPoint[0];
        private readonly CollisionRule[] collisionsRules;

        private readonly BaseCollisionRuleBounds[] boundRules;
        public ColliderBehaviour(params CollisionRule[] rules)
        {
            // Bounds rules keep the order in which they were passed, because GetBounds
            // concatenates their output in that order.
            boundRules = rules.OfType<BaseCollisionRuleBounds>().ToArray();
            // Union also drops duplicate rules by default equality. Because GetCollisions stops at
            // the first Exclude, bounds rules placed last are not checked once an earlier rule has
            // excluded the pair.
            collisionsRules = rules
                .Where(r => !(r is BaseCollisionRuleBounds))
                .Union(boundRules)
                .ToArray();
        }

        public Rect Bounds
        {
            get
            {
                return Container.GetBounds();
            }
        }

        /// <summary>
        /// Yields nothing when no bounds rule was passed. Otherwise the result is the bounds of
        /// each rule in sequence.
        /// </summary>
        public IEnumerable<Bounds> GetBounds(ColliderBehaviour other)
        {
            return boundRules.SelectMany(rule => rule.GetBounds(this, other));
        }
        
        public CollisionPoint[] GetCollisions(ColliderBehaviour other)
        {
            var collisionPoints = new List<CollisionPoint>();
            foreach (var rule in collisionsRules)
            {
                var result = rule.Check(this, other);
                // An exclusion overrides every collision found earlier in the loop: the pair is
                // reported as not colliding at all.
                if (result.Type == CollisionRuleResultType.Exclude)
                {
                    return EmptyPoints;
                }

                if (result.Type == CollisionRuleResultType.CollisionDetected)
                {
                    var collisionPoint = new CollisionPoint(Container, other.Container, result.Intersections, rule, result.OriginalBounds1, result.OriginalBounds2);
                    collisionPoints.Add(collisionPoint);
                }
            }

            return collisionPoints.ToArray();
        }

        public bool IsCollisionExcluded(ColliderBehaviour other, string[] excludes)
        {
            foreach (var rule in collisionsRules)
            {
                // Names are compared with ordinal string equality. A rule listed in excludes is
                // never checked, so its own Exclude result cannot count.
                if (excludes.Any(exclude => exclude == rule.Name))
                {
                    continue;
                }

                var result = rule.Check(this, other);
                if (result.Type == CollisionRuleResultType.Exclude)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
