/*
 * Excludes a pair whenever the second collider's container has one of the item types given at
 * construction; the first collider's container type is never looked at.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRuleIgnoreItemTypes : CollisionRule
    {
        private readonly DrawingDocumentItemType[] typesToIgnore;

        public CollisionRuleIgnoreItemTypes(params DrawingDocumentItemType[] typesToIgnore)
        {
            this.typesToIgnore = typesToIgnore;
        }

        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            // An empty type list makes every pair included.
            return typesToIgnore.Any(typeToIgnore => collider2.Container.ItemType == typeToIgnore) ? CollisionRuleResult.Exclude : CollisionRuleResult.Include;
        }

        public override string ToString() => base.ToString() + " (" + string.Join(",", typesToIgnore) + ")";
    }
}
