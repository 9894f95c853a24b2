/*
 * Converts world values into output coordinates: lengths through zoom, points through ApplyCoord,
 * and angles through rotation. The geometry items apply it once, when they are built.
 */
using Point = System.Windows.Point;

namespace Melnotro.GeometryMaker
{
    /// <summary>
    ///     Преобразование мировых координат в координаты вывода
    /// </summary>
    public interface IDrawTransform
    {
        double ReverseZoom(double value);
        double ApplyZoom(double value);
        Point ApplyCoord(double x, double y);
        Point ApplyCoord(Point point);
        void ApplyCoordXY(ref double x, ref double y);
        void ApplyRotation(ref double angle);
        void ApplyArcRotation(ref double angle1, ref double angle2);
    }
}
