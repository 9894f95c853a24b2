using System;
using System.Linq;
using MELMELIA.SchematicViewer.BusinessLayer.MelnotroIntegration;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    /// <summary>
    /// An axis-aligned rectangle in PDF page space, held as two opposite corners; the other two
    /// corners are derived from them.
    /// </summary>
    internal class Coordinates
    {
        /// <summary>
        /// One PDFNet quad is four x,y corners, so eight doubles.
        /// </summary>
        private const int PdfQuadrantLength = 8;
        /// <summary>
        /// Largest allowed difference, in page units, between matching values of two quads for them
        /// to count as the same rectangle.
        /// </summary>
        private const int SeparationDistanceThreshold = 1;

        /// <summary>
        /// Returns null unless the length is a positive multiple of eight and every quad matches
        /// the first within the threshold. For example, 16 values give two quads and yield the
        /// first quad's rectangle.
        /// </summary>
        public static Coordinates? TranslatePdfNetCoordinates(double[] coordinates)
        {
            // Validation
            if ((coordinates.Length < PdfQuadrantLength) ||
                (coordinates.Length % PdfQuadrantLength != 0))
            {
                return null;
            }

            // Checking for all points to be equal
            if (coordinates.Length > PdfQuadrantLength)
            {
                // Select runs once per value rather than per quad, so chunks past the last quad
                // are empty. Zip with an empty chunk yields nothing, so those chunks never cause a
                // rejection.
                var coordinatesArray = coordinates.Select((_, i) =>
                    coordinates
                        .Skip(i * PdfQuadrantLength)
                        .Take(PdfQuadrantLength)
                        .ToArray());

                // The test is strict, so a difference of exactly 1 passes. For example, x values
                // of 10.0 and 11.5 differ by 1.5, which rejects the quads.
                if (coordinatesArray.Any(a => coordinatesArray.First().Zip(a, (c1, c2) => Math.Abs(c1 - c2)).Any(v => v > SeparationDistanceThreshold)))
                    return null;
            }

            // group into fours
            // then get the start and end value
            // PDFNet gives us [BottomLeftX1, BottomLeftY1, BottomRightX2, BottomRightY2, TopRightX3, TopRightY3, TopLeftX4, TopLeftY4]
            // we have two diagonals that go from bottom left to top right and one vice versa
            // we only care about the first diagonal
            return new Coordinates(coordinates[0], coordinates[1], coordinates[4], coordinates[5]);
        }

        /// <summary>
        /// Corner order is not checked; the distance methods assume bottom-left is at or below and
        /// left of top-right.
        /// </summary>
        public Coordinates(double bottomLeftX, double bottomLeftY, double topRightX, double topRightY)
        {
            BottomLeftX = bottomLeftX;
            BottomLeftY = bottomLeftY;
            TopRightX = topRightX;
            TopRightY = topRightY;
        }

        public double BottomLeftX { get; private set; }

        public double BottomLeftY { get; private set; }

        public double TopRightX { get; private set; }

        public double TopRightY { get; private set; }

        public double BottomRightX => TopRightX;

        public double BottomRightY => BottomLeftY;

        public double TopLeftX => BottomLeftX;

        public double TopLeftY => TopRightY;

        /// <summary>
        /// Get the bottom-left to bottom-left straight line distance between two points
        /// </summary>
        public double GetDistanceFrom(Coordinates other)
        {
            // Only the bottom-left corners are used. For example, (0,0) and (3,4) give 5.
            var xSeparation = Math.Abs(BottomLeftX - other.BottomLeftX);
            var ySeparation = Math.Abs(BottomLeftY - other.BottomLeftY);

            // Pythagoras
            return Math.Sqrt(xSeparation * xSeparation + ySeparation * ySeparation);
        }

        /// <summary>
        /// Get the shortest distance to a point from a Coordinate location of:
        ///     1. bottom left X
        ///     2. bottom left Y
        ///     3. top right X
        ///     4. top right Y
        /// </summary>
        /// <param name="point">A tuple of X and Y coordinates</param>
        public double GetShortestDistanceToPoint((double x, double y) point)
        {
            // Point on the left of the shape, but not beyond the top or bottom
            if (point.x <= BottomLeftX
                    &&
                point.y >= BottomLeftY && point.y <= TopRightY)
            {
                // A point on the left edge returns 0 here, before the inside branch is reached.
                return BottomLeftX - point.x;
            }

            // Point on the right of the shape, but not beyond the top or bottom
            else if (point.x >= TopRightX &&
                     point.y >= BottomLeftY && point.y <= TopRightY)
            {
                return point.x - TopRightX;
            }

            // Below the shape, but not to the left or right of it
            else if (point.y <= BottomLeftY &&
                     point.x >= BottomLeftX && point.x <= TopRightX)
            {
                return BottomLeftY - point.y;
            }

            // Above the shape, but not the left or right of it
            else if (point.y >= TopRightY &&
                     point.x >= BottomLeftX && point.x <= TopRightX)
            {
                return point.y - TopRightY;
            }

            // Point is inside the bounds of the component
            // This shouldn't happen but if it does we'll return
            // 0
            else if (point.y >= BottomLeftY &&
                     point.y <= TopRightY &&
                     point.x >= BottomLeftX &&
                     point.x <= TopRightX)
            {
                // Reached only for points strictly inside, since edge points return 0 in the
                // branches above.
                return 0;
            }

            // Only a point diagonally beyond a corner gets here, so the nearest corner gives the
            // exact distance. For example, rectangle (0,0)-(2,2) and point (5,6) give 5.
            return ClosestDistanceToACorner(point);
        }

        private double ClosestDistanceToACorner((double x, double y) point)
        {
            double FindMin(double[] vals)
            {
                return vals.Min();
            }

            // Top left
            // Point is diagional to the top left (using a Pythagoras calculation)
            var topLeft = GetDistance((BottomLeftX, TopRightY), point);
            var topRight = GetDistance((TopRightX, TopRightY), point);
            var bottomLeft = GetDistance((BottomLeftX, BottomLeftY), point);
            var bottomRight = GetDistance((TopRightX, BottomLeftY), point);

            return FindMin(new[] { topLeft, topRight, bottomLeft, bottomRight });
        }

        internal static double GetDistance((double x, double y) first, (double x, double y) second)
        {
            var xSeparation = second.x - first.x;
            var ySeparation = second.y - first.y;

            // Pythagoras
            return Math.Sqrt(xSeparation * xSeparation + ySeparation * ySeparation);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as Coordinates);
        }

        public bool Equals(Coordinates? other)
        {
            if (other == null)
                return false;

            // Doubles are compared exactly, with no threshold. The derived corners mirror the
            // stored ones, so only the four stored values decide.
            if (BottomLeftX != other.BottomLeftX)
                return false;

            if (BottomLeftY != other.BottomLeftY)
                return false;

            if (BottomRightX != other.BottomRightX)
                return false;

            if (BottomRightY != other.BottomRightY)
                return false;

            if (TopLeftX != other.TopLeftX)
                return false;

            if (TopLeftY != other.TopLeftY)
                return false;

            if (TopRightX != other.TopRightX)
                return false;

            if (TopRightY != other.TopRightY)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(BottomLeftX, BottomLeftY, BottomRightX, BottomRightY, TopLeftX, TopLeftY, TopRightX, TopRightY);
        }

        public override string ToString()
        {
            // Interpolation uses the current culture, so decimal separators vary by locale.
            return $"(({BottomLeftX},{BottomLeftY}), ({TopRightX}, {TopRightY}))";
        }
    }
}
