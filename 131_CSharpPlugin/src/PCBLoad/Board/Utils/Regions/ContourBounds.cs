/*
 * Tracks the axis-aligned bounding box of points that are fed in one at a time, either directly or
 * from every convex contour of a region.
 */
namespace CSharpPlugin.PCBLoad.Board.Utils.Regions
{
    public class ContourBounds
    {
        public ContourBounds()
        {
            // Until the first point arrives, all bounds stay at 0, so Width and Height read 0.
            Inited = false;
        }
        public double MinX { get; private set; }
        public double MinY { get; private set; }
        public double MaxX { get; private set; }
        public double MaxY { get; private set; }
        public bool Inited { get; private set;  }
        public double Width { get { return MaxX - MinX; } }
        public double Height { get { return MaxY - MinY; } }

        #region Методы
        public void AppendRegion(Region region)
        {
            foreach (ConvexContour region_ConvexContour in region.ConvexContours)
                AppendConvexContour(region_ConvexContour);
        }

        public void AppendConvexContour(ConvexContour contour)
        {
            foreach (ContourPoint point in contour.ContourPoints)
                AppendPoint(point.X, point.Y);
        }

        public void AppendPoint(double x, double y)
        {
            // для первой точки
            if (!Inited)
            {
                // The first point sets all four bounds and later points only widen them; e.g.
                // (5,2) then (1,7) gives MinX 1, MaxX 5, MinY 2 and MaxY 7.
                MinX = x;
                MinY = y;
                MaxX = x;
                MaxY = y;
                Inited = true;
                return;
            }

            // остальные точки
            if (MinX > x)
                MinX = x;
            if (MinY > y)
                MinY = y;
            if (MaxX < x)
                MaxX = x;
            if (MaxY < y)
                MaxY = y;
        }
#endregion Методы
    }


}
