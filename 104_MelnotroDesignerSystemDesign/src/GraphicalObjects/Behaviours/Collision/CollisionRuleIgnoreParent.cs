/*
 * Excludes a pair only when the second collider's container is the first one's parent; the test is
 * one-way, so the swapped pair stays included.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRuleIgnoreParent : CollisionRule
    {
        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            return collider1.Container.Parent != collider2.Container ? CollisionRuleResult.Include : CollisionRuleResult.Exclude;
        }
    }
}
