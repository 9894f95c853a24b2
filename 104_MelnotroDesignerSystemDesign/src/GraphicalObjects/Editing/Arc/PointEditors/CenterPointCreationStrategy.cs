/*
 * Sets only the arc centre to the given point and leaves every other arc value as it is; used as
 * the first step when creating an arc.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for arc center point.</summary>
    public class CenterPointCreationStrategy : IControlPointEditStrategy
    {
        public void EditPoint(IArcFigure arc, Point contentPoint)
        {
            arc.CenterPoint = contentPoint;
        }
    }
}
