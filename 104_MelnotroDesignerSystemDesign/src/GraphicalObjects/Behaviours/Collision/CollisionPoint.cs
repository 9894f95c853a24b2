/*
 * Holds the details of one detected collision: the two items involved, the intersection bounds
 * found, the rule that reported them, and each item's bounds as that rule saw them.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    /// <summary>
    /// Describes item bounds intersection details
    /// </summary>
    public class CollisionPoint
    {
        /// <summary>
        /// Parameter order differs from property order: intersections and the rule come before the
        /// two original bounds arrays, which are stored as OriginalBounds1 and OriginalBounds2.
        /// </summary>
        public CollisionPoint(
            DrawingDocumentItem item1,
            DrawingDocumentItem item2,
            Bounds[] intersections,
            CollisionRule ruleViolated,
            Bounds[] itemBounds1,
            Bounds[] itemBounds2
        )
        {
            this.Item1 = item1;
            this.Item2 = item2;
            this.OriginalBounds1 = itemBounds1;
            this.OriginalBounds2 = itemBounds2;
            this.Intersections = intersections;
            this.RuleViolated = ruleViolated;
        }

        public Bounds[] Intersections { get; }
        public DrawingDocumentItem Item1 { get; }

        public DrawingDocumentItem Item2 { get; }
        public Bounds[] OriginalBounds1 { get; }
        public Bounds[] OriginalBounds2 { get; }
        public CollisionRule RuleViolated { get; }
    }
}
