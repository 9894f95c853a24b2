/*
 * Exposes a read-only bounding rectangle.
 */
namespace Melnotro.Designer.SystemDesign.Implementation.Math.QuadTree
{
    using System.Windows;

    public interface IHasBounds
    {
        Rect Bounds { get; }
    }
}
