/*
 * Collision rule that uses the whole rectangle of a collider's container item as that collider's
 * bounds, by passing GetContainerBounds to the base. Check compares those bounds with the bounds
 * the second collider reports for the first.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRuleContainerBounds : BaseCollisionRuleBounds
    {
        public CollisionRuleContainerBounds() : base(GetContainerBounds)
        {
        }

        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            var bounds1 = GetBounds(collider1, collider2);
            var bounds2 = collider2.GetBounds(collider1);

            return Check(bounds1, bounds2);
        }

        private static Bounds[] GetContainerBounds(ColliderBehaviour current, ColliderBehaviour other)
        {
            return new[] { new Bounds(current.Container.GetBounds()) };
        }
    }
}
