/*
 * Holds string constants naming collision rules, each value spelled exactly like its constant's
 * name. Any code that matches these rules by string relies on these exact spellings, so a changed
 * value no longer matches.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public static class CollisionRulesNames
    {
        public const string IgnoreIntersectionBranchEditing = "IgnoreIntersectionBranchEditing";

        public const string IgnoreIntersectionVisualLineZeroLength = "IgnoreIntersectionVisualLineZeroLength";

        public const string IgnoreIntersectionVisualLineConnectedSamePoint = "IgnoreIntersectionVisualLineConnectedSamePoint";

        /// <summary>
        /// The value keeps the same "Lenght" spelling as the member name, so string comparisons
        /// must use this form.
        /// </summary>
        public const string IgnoreIntersectionVisualLineZeroLenghtWithConnectionPoint =
            "IgnoreIntersectionVisualLineZeroLenghtWithConnectionPoint";
        
        public const string IgnoreIntersectionVisualLineWithOwnPoint = "IgnoreIntersectionVisualLineWithOwnPoint";

        public const string IgnoreIntersectionPerpendicularVisualLines = "IgnoreIntersectionPerpendicularVisualLines";
    }
}
