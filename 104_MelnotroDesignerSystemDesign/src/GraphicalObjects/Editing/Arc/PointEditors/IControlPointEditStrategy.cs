/*
 * Strategy contract for moving one control point of an arc figure to a given point.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    using System.Windows;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

    public interface IControlPointEditStrategy
    {
        void EditPoint(IArcFigure arc, Point point);
    }
}
