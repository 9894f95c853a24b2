/*
 * Excludes a pair when the first collider's container is a T, the second's is a T1, and any of the
 * given predicates returns true for those two items. The named constructor forwards its name to
 * the base rule.
 */
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class CollisionRuleIgnoreTypePredicate<T, T1> : CollisionRule where T : DrawingDocumentItem where T1 : DrawingDocumentItem
    {
        private readonly Func<T, T1, bool>[] ignorePredicates;

        public CollisionRuleIgnoreTypePredicate(string name, params Func<T, T1, bool>[] ignorePredicates) : base(name)
        {
            this.ignorePredicates = ignorePredicates;
        }

        public CollisionRuleIgnoreTypePredicate(params Func<T, T1, bool>[] ignorePredicates)
        {
            this.ignorePredicates = ignorePredicates;
        }

        public override CollisionRuleResult Check(ColliderBehaviour collider1, ColliderBehaviour collider2)
        {
            // The type tests run before the casts, so a pair of other types is included and no
            // cast can fail.
            return collider1.Container is T && collider2.Container is T1 && ignorePredicates.Any(predicate => predicate((T)collider1.Container, (T1)collider2.Container)) ? CollisionRuleResult.Exclude : CollisionRuleResult.Include;
        }

        public override string ToString() => $"{base.ToString()}<{typeof(T)},{typeof(T1)}>";
    }
}
