/*
 * Rule that chooses the current collider's bounds by the types of both containers and a predicate.
 * If the first container is T and the second is T1, a true predicate selects the main bounds
 * delegate and a false one selects the optional else delegate; any other case gives no bounds.
 * Check then compares those bounds with the other collider's and reports any overlap.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRulePredicateBounds<T, T1> : BaseCollisionRuleBounds
        where T : DrawingDocumentItem
        where T1 : DrawingDocumentItem
    {
        #region Constructors

        public CollisionRulePredicateBounds(
            Func<T, T1, IEnumerable<Bounds>> bounds, Func<T, T1, bool> predicate,
            Func<T, T1, IEnumerable<Bounds>> elseBounds = null)
            : base((c, o) =>
                   GetContainerBoundsByPredicate(c, o, (t, t1) => bounds(t, t1), predicate, elseBounds))
        {
        }

        /// <summary>
        /// The predicate is always true, so for matching types only the given bounds delegate is
        /// used.
        /// </summary>
        public CollisionRulePredicateBounds(Func<T, T1, IEnumerable<Bounds>> bounds)
            : this(bounds, (t, t1) => true)
        {
        }

        #endregion Constructors

        #region Methods

        public override CollisionRuleResult Check(
            ColliderBehaviour collider1,
            ColliderBehaviour collider2)
        {
            var bounds1 = GetBounds(collider1, collider2); // container bounds 
            // collider2 computes its bounds with collider1 as its counterpart.
            var bounds2 = collider2.GetBounds(collider1);
            return Check(bounds1, bounds2);
        }

        /// <summary>
        /// Shared empty array returned whenever no delegate applies; Check over it finds no
        /// intersection, so the result is Include.
        /// </summary>
        private static Bounds[] emptyBounds = new Bounds[0];

        static IEnumerable<Bounds> GetContainerBoundsByPredicate(ColliderBehaviour colliderBehaviour1, ColliderBehaviour colliderBehaviour2, Func<T, T1, IEnumerable<Bounds>> bounds, Func<T, T1, bool> predicate, Func<T, T1, IEnumerable<Bounds>> elseBounds)
        {
            // A container of another type, or a null container, fails the is test and falls
            // through to the empty bounds.
            if (colliderBehaviour1.Container is T && colliderBehaviour2.Container is T1)
            {
                if (predicate((T)colliderBehaviour1.Container, (T1)colliderBehaviour2.Container))
                {
                    return bounds((T)colliderBehaviour1.Container, (T1)colliderBehaviour2.Container);
                }

                // With no else delegate, a false predicate also gives empty bounds.
                if (elseBounds != null)
                {
                    return elseBounds((T)colliderBehaviour1.Container, (T1)colliderBehaviour2.Container);
                }
            }

            return emptyBounds;
        }

        public override string ToString()
        {
            return $"{GetType().Name}<{typeof(T).Name}>";
        }

        #endregion Methods
    }
}
