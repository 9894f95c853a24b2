/*
 * Geometry helpers for PDF search hits: the midpoint of two values, and a rectangle grown outward
 * by a margin around a result's corners whichever way those corners are ordered.
 */
using pdftron.PDF;
using MELMELIA.SchematicViewer.BusinessLayer.Search;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    static class PdfGeometryHelper
    {
        public static double Middle(double x, double y)
        {
            return (x + y) / 2;
        }

        public static Rect GetInflatedRectangle(SearchResult result, int inflate)
        {
            double a, c;
            // Checks which X corner is larger so that the margin pushes each edge outward; e.g.
            // BottomLeftX 10, TopRightX 4 and inflate 2 give 12 and 2, a width of 10 instead of 6.
            // Y is handled the same way below.
            if (result.Position.BottomLeftX - result.Position.TopRightX > 0)
            {
                a = result.Position.BottomLeftX + inflate;
                c = result.Position.TopRightX - inflate;
            }
            else
            {
                a = result.Position.BottomLeftX - inflate;
                c = result.Position.TopRightX + inflate;
            }

            double b, d;
            if (result.Position.BottomLeftY - result.Position.TopRightY > 0)
            {
                b = result.Position.BottomLeftY + inflate;
                d = result.Position.TopRightY - inflate;
            }
            else
            {
                b = result.Position.BottomLeftY - inflate;
                d = result.Position.TopRightY + inflate;
            }
            return new Rect(a, b, c, d);
        }
    }
}
