/*
 * Excludes a pair when the second collider's container is a direct child of the first collider's
 * container, which must be an items host. Grandchildren, and any pair whose first container is not
 * a host, are included.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    using System.Linq;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

    public class CollisionRuleIgnoreChildren : CollisionRule
    {
        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            if (!(collider1.Container is ItemsHostDrawingDocumentItem))
            {
                return CollisionRuleResult.Include;
            }

            if (((ItemsHostDrawingDocumentItem)collider1.Container).Children.Any(child => child == collider2.Container))
            {
                return CollisionRuleResult.Exclude;
            }

            return CollisionRuleResult.Include;
        }
    }
}
