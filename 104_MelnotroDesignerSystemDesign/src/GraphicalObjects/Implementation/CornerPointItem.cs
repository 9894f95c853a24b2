/*
 * Plain data pair of a point and a direction vector.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    using System.Windows;

    public class CornerPointItem
    {
        public Vector Direction { get; set; }

        public Point Position { get; set; }
    }
}
