/*
 * Excludes a pair when any of the given predicates returns true for the second collider's
 * container.
 */
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRuleIgnorePredicate : CollisionRule
    {
        private readonly Func<DrawingDocumentItem, bool>[] ignorePredicates;

        public CollisionRuleIgnorePredicate(params Func<DrawingDocumentItem, bool>[] ignorePredicates)
        {
            this.ignorePredicates = ignorePredicates;
        }

        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            // Predicates run in order and stop at the first true; with none given, every pair is
            // included.
            return ignorePredicates.Any(predicate => predicate(collider2.Container)) ? CollisionRuleResult.Exclude : CollisionRuleResult.Include;
        }
    }
}
