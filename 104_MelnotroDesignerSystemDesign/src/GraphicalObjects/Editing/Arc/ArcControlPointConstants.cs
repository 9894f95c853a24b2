/*
 * Fixed indexes of an arc's four control points: center 0, first and second extremes 1 and 2,
 * middle 3.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc
{
    public static class ArcControlPointConstants
    {
        public const int CenterControlPointIndex = 0;

        public const int Extreme1ControlPointIndex = 1;

        public const int Extreme2ControlPointIndex = 2;

        public const int MiddleControlPointIndex = 3;
    }
}
