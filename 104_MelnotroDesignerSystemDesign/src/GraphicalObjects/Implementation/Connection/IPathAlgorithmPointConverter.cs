/*
 * Converts WPF points into a path algorithm's own point type T and back again.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    public interface IPathAlgorithmPointConverter<T>
    {
        T ConvertTo(Point point);

        Point ConvertBack(T point);
    }
}
