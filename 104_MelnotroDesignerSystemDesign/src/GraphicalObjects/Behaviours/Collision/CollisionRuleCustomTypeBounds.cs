/*
 * Collision rule that takes a collider's bounds from a function of its container, cast to T. It
 * does so only when the other collider's container has one of the listed item types, and otherwise
 * supplies no bounds. Each constructor adapts its function shape (a single Rect, several Rects, or
 * Bounds) into the delegate handed to the base, and the function is called only after the type
 * test passes. Check compares these bounds with the second collider's own bounds for the first
 * collider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRuleCustomTypeBounds<T> : BaseCollisionRuleBounds where T : DrawingDocumentItem
    {
        /// <summary>
        /// The container is cast to T, so a collider using this rule must sit on a T item or the
        /// cast throws.
        /// </summary>
        public CollisionRuleCustomTypeBounds(Func<T, Rect> bounds,
            params SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType[] itemTypes) : base((c, o) => GetContainerBoundsByType(o, () => new[] { new Bounds(bounds((T)c.Container)) }, itemTypes))
        {
        }

        public CollisionRuleCustomTypeBounds(Func<T, IEnumerable<Rect>> bounds,
            params SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType[] itemTypes) : base((c, o) => GetContainerBoundsByType(o, () => bounds((T)c.Container).Select(bound => new Bounds(bound)), itemTypes))
        {
        }

        public CollisionRuleCustomTypeBounds(Func<T, IEnumerable<Bounds>> bounds,
            params SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType[] itemTypes) : base((c, o) => GetContainerBoundsByType(o, () => bounds((T)c.Container), itemTypes))
        {
        }

        public CollisionRuleCustomTypeBounds(Func<T, IEnumerable<Bounds>> bounds,
            SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType itemType) : this(bounds, new[] { itemType })
        {
        }

        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            var bounds1 = GetBounds(collider1, collider2);
            var bounds2 = collider2.GetBounds(collider1);

            return Check(bounds1, bounds2);
        }

        public override string ToString() => GetType().Name + "<" + typeof(T).Name + ">";
        private static Bounds[] emptyBounds = new Bounds[0];
        private static IEnumerable<Bounds> GetContainerBoundsByType(ColliderBehaviour colliderBehaviour, Func<IEnumerable<Bounds>> bounds, params SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType[] itemTypes)
        {
            // With no item types given, Any is false and the rule never yields bounds; the bounds
            // function is not called unless a type matches.
            return itemTypes.Any(itemType => itemType == colliderBehaviour.Container.ItemType) ? bounds() : emptyBounds;
        }
    }
}
