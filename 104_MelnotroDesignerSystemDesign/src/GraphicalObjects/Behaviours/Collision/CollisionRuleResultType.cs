/*
 * Lists the three outcomes a collision rule check can report.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public enum CollisionRuleResultType
    {
        Include,
        Exclude,
        CollisionDetected
    }
}
