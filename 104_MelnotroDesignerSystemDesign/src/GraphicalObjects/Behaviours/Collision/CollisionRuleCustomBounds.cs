/*
 * Rule whose own bounds come from a delegate applied to the current collider's container cast to
 * T. The other side's bounds come from the other collider. The first two constructors adapt a
 * delegate over T into the base provider form, ignoring the other collider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRuleCustomBounds<T> : BaseCollisionRuleBounds
        where T : DrawingDocumentItem
    {
        #region Constructors

        public CollisionRuleCustomBounds(Func<T, IEnumerable<System.Windows.Rect>> bounds)
            : this(
                (c, o) =>
                {
                    // The container is cast to T without a check, so a container of another type
                    // throws InvalidCastException.
                    return
                        // ReSharper disable once PossibleNullReferenceException
                        bounds((T)c.Container).Select(rect => new Bounds(rect));
                })
        {
        }

        public CollisionRuleCustomBounds(Func<T, IEnumerable<Bounds>> bounds)
            : this((c, o) =>
            {
                // ReSharper disable once PossibleNullReferenceException
                return bounds((T)c.Container);
            })
        {
        }

        public CollisionRuleCustomBounds(Func<ColliderBehaviour, ColliderBehaviour, IEnumerable<Bounds>> bounds)
            : base(bounds)
        {
        }

        #endregion Constructors

        #region Methods

        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            var bounds1 = GetBounds(collider1, collider2); // container bounds 
            // collider2 computes its bounds with collider1 as its counterpart, the reverse of the
            // call above.
            var bounds2 = collider2.GetBounds(collider1);
            return Check(bounds1, bounds2);
        }

        public override string ToString()
        {
            // For T = ModuleEntryDocumentItem this gives
            // CollisionRuleCustomBounds`1<ModuleEntryDocumentItem>, since a generic type's Name
            // keeps its arity suffix.
            return $"{GetType().Name}<{typeof(T).Name}>";
        }

        #endregion Methods
    }
}
