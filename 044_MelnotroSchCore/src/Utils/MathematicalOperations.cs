using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Utils
{
    /// <summary>
    /// Geometry helpers on integer schematic coordinates. Comparisons are exact unless a proximity
    /// delta is passed, in which case SchematicUtils.AreCoordinatesEqual decides closeness.
    /// </summary>
    public static class MathematicalOperations
    {
        #region PointsUtils
        /// <summary>
        /// Exact test: true when the point lies on the closed segment from point1 to point2,
        /// endpoints included. Vertical and horizontal segments are compared directly and any other
        /// angle goes to the distance test with zero tolerance.
        /// </summary>
        public static bool IsPointBetweenTwoOthers(Point pointToCheck, Point point1, Point point2)
        {
            // A vertical segment is checked first, so a degenerate segment with both points equal
            // is handled here and matches only that point.
            if (point1.X == point2.X)
            {
                if (pointToCheck.X == point1.X)
                {
                    if (point1.Y < point2.Y)
                    {
                        return pointToCheck.Y >= point1.Y && pointToCheck.Y <= point2.Y;
                    }
                    else
                    {
                        return pointToCheck.Y >= point2.Y && pointToCheck.Y <= point1.Y;
                    }
                }
                return false;
            }
            else if (point1.Y == point2.Y)
            {
                if (pointToCheck.Y == point1.Y)
                {
                    if (point1.X < point2.X)
                    {
                        return pointToCheck.X >= point1.X && pointToCheck.X <= point2.X;
                    }
                    else
                    {
                        return pointToCheck.X >= point2.X && pointToCheck.X <= point1.X;
                    }
                }
                return false;
            }
            else
            {
                return IsPointBetweenTwoOthersAnyAngle(pointToCheck, point1, point2, 0);
            }
        }

        /// <summary>
        /// Tolerant variant: a zero delta falls back to the exact overload, otherwise every
        /// coordinate comparison also accepts values within the delta.
        /// </summary>
        public static bool IsPointBetweenTwoOthers(Point pointToCheck, Point point1, Point point2, int proximityDelta)
        {
            if (proximityDelta == 0)
            {
                return IsPointBetweenTwoOthers(pointToCheck, point1, point2);
            }
            // Near-vertical segments are treated as vertical even when their X values differ by up
            // to the delta.
            if (SchematicUtils.AreCoordinatesEqual(point1.X, point2.X, proximityDelta))
            {
                if (SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point1.X, proximityDelta))
                {
                    return IsPointBetweenTwoOthersInVerticalCase(pointToCheck, point1, point2, proximityDelta);
                }
                return false;
            }
            else if (SchematicUtils.AreCoordinatesEqual(point1.Y, point2.Y, proximityDelta))
            {
                if (SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point1.Y, proximityDelta))
                {
                    return IsPointBetweenTwoOthersInHorizontalCase(pointToCheck, point1, point2,proximityDelta);
                }
                return false;
            }
            else
            {
                return IsPointBetweenTwoOthersAnyAngle(pointToCheck, point1, point2, proximityDelta);
            }
        }

        private static bool IsPointBetweenTwoOthersInVerticalCase(Point pointToCheck, Point point1, Point point2, int proximityDelta)
        {

            if (point1.Y < point2.Y)
            {
                return (pointToCheck.Y >= point1.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point1.Y, proximityDelta)) && (pointToCheck.Y <= point2.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point2.Y, proximityDelta));
            }
            else
            {
                return (pointToCheck.Y >= point2.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point2.Y, proximityDelta)) && (pointToCheck.Y <= point1.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point1.Y, proximityDelta));
            }

        }

        private static bool IsPointBetweenTwoOthersInHorizontalCase(Point pointToCheck, Point point1, Point point2, int proximityDelta)
        {
            if (point1.X < point2.X)
            {
                return (pointToCheck.X >= point1.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point1.X, proximityDelta)) && (pointToCheck.X <= point2.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point2.X, proximityDelta));
            }
            else
            {
                return (pointToCheck.X >= point2.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point2.X, proximityDelta)) && (pointToCheck.X <= point1.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point1.X, proximityDelta));
            }
        }

        /// <summary>
        /// Accepts the point when its perpendicular distance to the infinite line is within
        /// tolerance and it lies inside the segment's bounding box, widened by the delta. The four
        /// branches only order the box bounds by the direction of the segment.
        /// </summary>
        private static bool IsPointBetweenTwoOthersAnyAngle(Point pointToCheck, Point point1, Point point2, int proximityDelta)
        {
            // The tolerance is scaled by the square root of 2 and rounded up, so a point off by
            // delta in both X and Y still passes. For example, delta 3 gives ceil(4.24) = 5.
            double minDistance = proximityDelta == 0 ? 0 : Math.Ceiling(proximityDelta * Math.Sqrt(2));

            if (CalculateDistanceFromPointToLine(pointToCheck, point1, point2) > minDistance)
            {
                return false;
            }

            // When X values are equal the else branch is taken, which treats point2 as the lower X
            // bound. Both orderings give the same bounds in that case.
            if (point1.X < point2.X)
            {
                if (point1.Y < point2.Y)
                {
                    if ((pointToCheck.X >= point1.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point1.X, proximityDelta)) 
                        && (pointToCheck.X <= point2.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point2.X, proximityDelta)))
                    {
                        if ((pointToCheck.Y >= point1.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point1.Y, proximityDelta))
                            && (pointToCheck.Y <= point2.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point2.Y, proximityDelta))
                        )
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    if ((pointToCheck.X >= point1.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point1.X, proximityDelta))
                      && (pointToCheck.X <= point2.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point2.X, proximityDelta)))
                    {
                        if ((pointToCheck.Y >= point2.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point2.Y, proximityDelta))
                            && (pointToCheck.Y <= point1.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point1.Y, proximityDelta))
                        )
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            else
            {
                if (point1.Y < point2.Y)
                {
                    if ((pointToCheck.X >= point2.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point2.X, proximityDelta))
                        && (pointToCheck.X <= point1.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point1.X, proximityDelta)))
                    {
                        if ((pointToCheck.Y >= point1.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point1.Y, proximityDelta))
                            && (pointToCheck.Y <= point2.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point2.Y, proximityDelta))
                        )
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    if ((pointToCheck.X >= point2.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point2.X, proximityDelta))
                      && (pointToCheck.X <= point1.X || SchematicUtils.AreCoordinatesEqual(pointToCheck.X, point1.X, proximityDelta)))
                    {
                        if ((pointToCheck.Y >= point2.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point2.Y, proximityDelta))
                            && (pointToCheck.Y <= point1.Y || SchematicUtils.AreCoordinatesEqual(pointToCheck.Y, point1.Y, proximityDelta))
                            )
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Perpendicular distance from the point to the infinite line through point1 and point2,
        /// computed as |ax+by+c| / sqrt(a²+b²). If point1 equals point2, a and b are both 0, so the
        /// result is NaN, or infinity when the numerator is not zero.
        /// </summary>
        public static double CalculateDistanceFromPointToLine(Point pointToCheck, Point point1, Point point2)
        {
            long a, b, c;
            CalculateEquationOfLineCoefficients(point1, point2, out a, out b, out c);

            // Products are computed in long, so large int coordinates do not overflow before
            // Math.Abs is applied.
            long numerator = Math.Abs(a * pointToCheck.X + b * pointToCheck.Y + c);
            double denominator = Math.Sqrt(Math.Pow(a, 2) + Math.Pow(b, 2));

            return numerator / denominator;
        }

        /// <summary>
        /// General form ax+by+c=0 with a = y1-y2, b = x2-x1 and c = -(a·x1 + b·y1). For example,
        /// (0,0) and (2,2) give a = -2, b = 2, c = 0.
        /// </summary>
        public static void CalculateEquationOfLineCoefficients(Point lineToCheckPoint1, Point lineToCheckPoint2, out long a, out long b, out long c)
        {
            /*  
             * equation of line in general form:
             * ax+by+c=0
                line points are given to us, so:
                ax1+by1+c=0
                ax2+by2+c=0            
                lets multiply first equation by y2 (both size)
                ax1y2+by1y2+cy2=0 
                lets multiply second equation by (-y1) (both size)
                -ax2y1-by1y2-cy1=0
                lets add these 2 equations 
                ax1y2 +by1y2+cy2 -ax2y1 -by1y2 -cy1 =0
                ax1y2 -ax2y1 +cy2 -cy1 = 0 
                lets do simple mathematical operations, so:            
                ax1y2-ax2y1+cy2-cy1=0                
                a(x1y2-x2y1)+c(y2-y1)=0
                c(y2-y1)=-a(x1y2-x2y1)
                c=-a (x1y2-x2y1)/(y2-y1)
                similarly as above, let's multiply first equation by x2 and second by (-x1):
                ax1x2+by1x2+cx2=0
                -ax2x1-bx1y2-cx1=0
                lets add these 2 equations 
                ax1x2 +by1x2+cx2 -ax2x1 -bx1y2 -cx1 =0
                by1x2-bx1y2+cx2-cx1 = 0
                lets do simple mathematical operations, so: 
                by1x2-bx1y2+cx2-cx1=0
                b(y1x2-x1y2)+c(x2-x1)=0
                c(x2-x1)=-b(y1x2-x1y2)
                c=-b (y1x2-x1y2)/(x2-x1)
                we have 2 equations for c:
                c=-a (x1y2-x2y1)/(y2-y1)
                c=-b (y1x2-x1y2)/(x2-x1)
                also  y1x2-x1y2 = - (x1y2-x2y1) and y2-y1 = -(y1-y2) and x2-x1 = -(x1-x2)
                so let's do some cuation replacements in second equation:
                c=-b (-(x1y2-x2y1)/-(x1-x2))
                c=-b (-(x1y2-x2y1)/(x1-x2)) * (-1)/(-1)
                c=-b ((x1y2-x2y1)/(x1-x2))
                so, let's verify if there's no equation contracdiction, so check if
                -a ((x1y2-x2y1)/(y2-y1))=-b ((x1y2-x2y1)/(x1-x2))
                (x1y2-x2y1)(a/(-(y1-y2))+(b/(x1-x2)))=0
                (x1y2-x2y1)((a/(-(y1-y2))+(b/(x1-x2)))=0
                so:
                (a/(-(y1-y2))+(b/(x1-x2)))=0 is also valid, so our coeffs calculations are good.*/

            a = lineToCheckPoint1.Y - lineToCheckPoint2.Y;
            // Both points satisfy the equation because c is built from point1, and point2 differs
            // from point1 by (b,-a).
            b = lineToCheckPoint2.X - lineToCheckPoint1.X;
            c = a * (-lineToCheckPoint1.X) + b * (-lineToCheckPoint1.Y);
        }

        /// <summary>
        /// Foot of the perpendicular from srcPoint onto the infinite line through point1 and
        /// point2, rounded to integer coordinates. The result can fall outside the segment.
        /// </summary>
        public static Point CalculateNearestPointBeingPartOfLine(Point srcPoint, Point point1, Point point2)
        {
            long lineToCheckEqA, lineToCheckEqB, lineToCheckEqC;
            double perpendicularEqA, perpendicularEqB, perpendicularEqC;
            CalculateEquationOfLineCoefficients(point1, point2, out lineToCheckEqA, out lineToCheckEqB, out lineToCheckEqC);
            CalculateEquationOfPerpendicularLineCrossingPointCoefficients(srcPoint, lineToCheckEqA, lineToCheckEqB, out perpendicularEqA, out perpendicularEqB, out perpendicularEqC);
            return CalculateCommonPointOfTwoLines(lineToCheckEqA, lineToCheckEqB, lineToCheckEqC, perpendicularEqA, perpendicularEqB, perpendicularEqC);
        }

        /// <summary>
        /// Returns a line through pointToCross that is orthogonal to a1·x + b1·y = 0. A horizontal
        /// line (a1 = 0) gives a vertical line x = px, and a vertical line (b1 = 0) gives a
        /// horizontal line y = py.
        /// </summary>
        public static void CalculateEquationOfPerpendicularLineCrossingPointCoefficients(Point pointToCross, long a1, long b1, out double a2, out double b2, out double c2)
        {
            //a2=-1/(a1/b1) -> we have to check the multiply of these coeficients, so after short calucation:
            //a1a2+b1b2=0 -> condition of equation - orthogonal lines ->
            //2nd, Line to cross goes through pointToCross, so after short calculation of general line equation ax+by+c=0 -> we get:
            //c2 = -(a2x+b2y) -> due to fact we can have 2 points to cross given to us - 1 of them we are using
            if (a1 == 0)
            {
                /*if first line has slope = 0 (perpendicular one infinive one):
                first: line points are (x1,y)(x2,y) due to slope=0
                calculate abc (for our 2nd line):
                ax+by+c=0
                point given to us must meet an equation: y=0
                x+c=0*/
                a2 = 1;
                // This gives the line x - px = 0.
                b2 = 0;
                c2 = -pointToCross.X;
            }
            else if (b1 == 0)
            {
                /*if second line has slope = infinive (perpendicular one slope=0):
                first:second line points are (x,y1)(x,y2) due to slope=infinive
                calculate abc (for our 2nd line):
                ax+by+c=0
                point given to us must meet an equation: x=0
                y+c=0*/
                a2 = 0;
                // This gives the line y - py = 0.
                b2 = 1;
                c2 = -pointToCross.Y;
            }
            else
            {
                /*if line has slope != 0 (perpendicular one != 0):
                first:
                a1=1, b2=-1 -> so b1a2+a1b2=0 -> a2=-a1/b1
                calculate abc (for our 2nd line):
                from (1):
                a2=-a1/b1
                b2=-1*/
                double a2Temp = (b1 == -1) ? a1 : (-(double)a1 / (double)b1);
                // In the general case the output is normalised so that b2 = -1, and the slope is
                // written into a2.
                double b2Temp = -(1 / a2Temp);
                double c2Temp = -(b2Temp * pointToCross.X + (-1) * (pointToCross.Y));
                a2 = b2Temp;
                b2 = -1;
                c2 = c2Temp;
            }
        }

        /// <summary>
        /// Intersection by Cramer's rule. Parallel lines make the denominator 0, so the division
        /// gives infinity or NaN before the int cast.
        /// </summary>
        public static Point CalculateCommonPointOfTwoLines(long a1, long b1, long c1, double a2, double b2, double c2)
        {
            double denominator = a1 * b2 - a2 * b1;
            double xTemp = b2 * (-c1) - b1 * (-c2);
            double yTemp = a1 * (-c2) - a2 * (-c1);
            // Rounding goes through RoundStd rather than truncation, so the nearest grid point is
            // returned.
            int x = (int)((xTemp / denominator).RoundStd());
            int y = (int)((yTemp / denominator).RoundStd());
            return new Point(x, y);
        }

        #endregion

        #region PolygonUtils

        /// <summary>
        /// Both endpoints must lie strictly inside the bounding box. Touching the box edge returns
        /// false without looking at the sections.
        /// </summary>
        public static bool IsTwoPointLineInsidePolygon(Point lineToCheckPoint1, Point lineToCheckPoint2, List<Section> polygonSections, Box2 polygonBoundingBox)
        {
            if (lineToCheckPoint1.X > polygonBoundingBox.Min.X &&
                lineToCheckPoint1.X < polygonBoundingBox.Max.X &&
                lineToCheckPoint1.Y > polygonBoundingBox.Min.Y &&
                lineToCheckPoint1.Y < polygonBoundingBox.Max.Y &&
                lineToCheckPoint2.X > polygonBoundingBox.Min.X &&
                lineToCheckPoint2.X < polygonBoundingBox.Max.X &&
                lineToCheckPoint2.Y > polygonBoundingBox.Min.Y &&
                lineToCheckPoint2.Y < polygonBoundingBox.Max.Y)
            {
                //probably this line is inside polygon with bounding box, so:
                if (lineToCheckPoint1.X == lineToCheckPoint2.X)
                {
                    // Endpoints are ordered so that the callee receives the lower-Y (or lower-X)
                    // point first, which its range checks assume.
                    if (lineToCheckPoint1.Y >= lineToCheckPoint2.Y)
                        return IsVerticalTwoPointLineInsidePolygon(lineToCheckPoint2, lineToCheckPoint1, polygonSections);
                    return IsVerticalTwoPointLineInsidePolygon(lineToCheckPoint1, lineToCheckPoint2, polygonSections);
                }
                if (lineToCheckPoint1.Y == lineToCheckPoint2.Y)
                {
                    if (lineToCheckPoint1.X >= lineToCheckPoint2.X)
                        return IsHorizontalTwoPointLineInsidePolygon(lineToCheckPoint2, lineToCheckPoint1, polygonSections);
                    return IsHorizontalTwoPointLineInsidePolygon(lineToCheckPoint1, lineToCheckPoint2, polygonSections);
                }
                // The crosswise case is ordered by Y only, so the first argument may lie left or
                // right of the second.
                if (lineToCheckPoint1.Y >= lineToCheckPoint2.Y)
                    return IsCrosswiseTwoPointLineInsidePolygon(lineToCheckPoint2, lineToCheckPoint1, polygonSections);
                return IsCrosswiseTwoPointLineInsidePolygon(lineToCheckPoint1, lineToCheckPoint2, polygonSections);
            }
            return false;
        }

        /// <summary>
        /// Inside means the bottom point is inside the polygon and no section crosses or touches
        /// the vertical line. A single touching section is enough to reject it.
        /// </summary>
        public static bool IsVerticalTwoPointLineInsidePolygon(Point lineToCheckBottomPoint, Point lineToCheckTopPoint, List<Section> polygonSections)
        {
            if (IsPointInsidePolygon(lineToCheckBottomPoint, polygonSections))
            {
                foreach (Section polygonSection in polygonSections)
                {
                    Point tempSectionPoint1 = polygonSection.GetPoint1();
                    Point tempSectionPoint2 = polygonSection.GetPoint2();
                    if (tempSectionPoint1.Y == tempSectionPoint2.Y)
                    {
                        if ((((tempSectionPoint1.X <= lineToCheckBottomPoint.X) && (tempSectionPoint2.X >= lineToCheckBottomPoint.X))
                        || ((tempSectionPoint1.X >= lineToCheckBottomPoint.X) && (tempSectionPoint2.X <= lineToCheckBottomPoint.X)))//section spans the line's X
                        &&
                        ((tempSectionPoint1.Y >= lineToCheckBottomPoint.Y) && (tempSectionPoint1.Y <= lineToCheckTopPoint.Y)))//and lies within the line's Y range
                        {
                            //section is intersecting line which has to be inside polygon to consider it as part of symbol
                            return false;
                        }
                    }
                    else
                    {
                        // A non-horizontal section is compared only by its first point's X value,
                        // so only sections at the line's X are tested here.
                        if (tempSectionPoint1.X == lineToCheckBottomPoint.X)
                        { 
                            //check if collision is not present - simple condition here (vertical section)
                            if ((tempSectionPoint1.Y >= lineToCheckBottomPoint.Y) || (tempSectionPoint2.Y >= lineToCheckBottomPoint.Y))
                            {
                                if ((tempSectionPoint1.Y <= lineToCheckTopPoint.Y) || (tempSectionPoint2.Y <= lineToCheckTopPoint.Y))
                                {
                                    //section is intersecting line which has to be inside polygon to consider it as part of symbol
                                    return false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of the vertical case with the axes swapped. The left point must be inside and no
        /// section may cross or touch the line.
        /// </summary>
        public static bool IsHorizontalTwoPointLineInsidePolygon(Point lineToCheckLeftPoint, Point lineToCheckRightPoint, List<Section> polygonSections)
        {
            if (IsPointInsidePolygon(lineToCheckLeftPoint, polygonSections))
            {
                foreach (Section polygonSection in polygonSections)
                {
                    Point tempSectionPoint1 = polygonSection.GetPoint1();
                    Point tempSectionPoint2 = polygonSection.GetPoint2();
                    if (tempSectionPoint1.X == tempSectionPoint2.X)
                    {
                        if ((((tempSectionPoint1.Y <= lineToCheckLeftPoint.Y) && (tempSectionPoint2.Y >= lineToCheckLeftPoint.Y))
                        || ((tempSectionPoint1.Y >= lineToCheckLeftPoint.Y) && (tempSectionPoint2.Y <= lineToCheckLeftPoint.Y)))//section spans the line's Y
                        &&
                        ((tempSectionPoint1.X >= lineToCheckLeftPoint.X) && (tempSectionPoint1.X <= lineToCheckRightPoint.X)))//and lies within the line's X range
                        {
                            //section is intersecting line which has to be inside polygon to consider it as part of symbol
                            return false;
                        }
                    }
                    else
                    {
                        if (tempSectionPoint1.Y == lineToCheckLeftPoint.Y)
                        {
                            //check if collision is not present
                            if ((tempSectionPoint1.X >= lineToCheckLeftPoint.X) || (tempSectionPoint2.X >= lineToCheckLeftPoint.X))
                            {
                                if ((tempSectionPoint1.X <= lineToCheckRightPoint.X) || (tempSectionPoint2.X <= lineToCheckRightPoint.X))
                                {
                                    //section is intersecting line which has to be inside polygon to consider it as part of symbol
                                    return false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The X or Y offset along the line is assumed to equal the other offset, so the projection
        /// is exact only for 45-degree lines.
        /// </summary>
        public static bool IsCrosswiseTwoPointLineInsidePolygon(Point lineToCheckBottomPoint, Point lineToCheckTopPoint, List<Section> polygonSections)
        {
            if (IsPointInsidePolygon(lineToCheckBottomPoint, polygonSections))
            {
                foreach (Section polygonSection in polygonSections)
                {
                    Point tempSectionPoint1 = polygonSection.GetPoint1();
                    Point tempSectionPoint2 = polygonSection.GetPoint2();
                    if (tempSectionPoint1.Y == tempSectionPoint2.Y)
                    {
                        //horizontal section outside the Y range of the line cannot intersect it
                        if (tempSectionPoint1.Y >= lineToCheckBottomPoint.Y
                            && tempSectionPoint1.Y <= lineToCheckTopPoint.Y)
                        {
                            // X on the line at the section's Y, with the sign depending on whether
                            // the line leans right or left.
                            int tempX = (lineToCheckBottomPoint.X < lineToCheckTopPoint.X) ?
                                (lineToCheckBottomPoint.X + (tempSectionPoint1.Y - lineToCheckBottomPoint.Y))
                                : (lineToCheckBottomPoint.X - (tempSectionPoint1.Y - lineToCheckBottomPoint.Y));
                            if (((tempSectionPoint1.X <= tempX) && (tempSectionPoint2.X >= tempX))
                            || ((tempSectionPoint1.X >= tempX) && (tempSectionPoint2.X <= tempX)))//division by section being in Y.
                            {
                                //section is intersecting line which has to be inside polygon to consider it as part of symbol
                                return false;
                            }
                        }
                    }
                    else
                    {
                        //section within the X range of the line may intersect it
                        if ((tempSectionPoint1.X >= lineToCheckBottomPoint.X && tempSectionPoint1.X <= lineToCheckTopPoint.X) ||
                            (tempSectionPoint1.X <= lineToCheckBottomPoint.X && tempSectionPoint1.X >= lineToCheckTopPoint.X))
                        {
                            // Y on the line at the section's first-point X.
                            int tempY = (lineToCheckBottomPoint.X < lineToCheckTopPoint.X) ?
                                (lineToCheckBottomPoint.Y + (tempSectionPoint1.X - lineToCheckBottomPoint.X))
                                : (lineToCheckBottomPoint.Y - (tempSectionPoint1.X - lineToCheckBottomPoint.X));
                            if ((tempSectionPoint1.Y <= tempY) && (tempSectionPoint2.Y >= tempY)
                            || ((tempSectionPoint1.Y >= tempY) && (tempSectionPoint2.Y <= tempY)))//division by section being in X.
                            {
                                //section is intersecting line which has to be inside polygon to consider it as part of symbol
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ray cast downward, counting horizontal sections below the point that span its X. An odd
        /// count means inside. A point lying on a section returns countIfPointLiesOnSection
        /// immediately.
        /// </summary>
        public static bool IsPointInsidePolygon(Point pointToCheck, List<Section> polygonSections, bool countIfPointLiesOnSection = false)
        {
            int numberOfSurfaceCrossings = 0;
            foreach (Section polygonSection in polygonSections)
            {
                Point polygonSectionPoint1 = polygonSection.GetPoint1();
                Point polygonSectionPoint2 = polygonSection.GetPoint2();
                if (polygonSectionPoint1.Y == polygonSectionPoint2.Y)//horizontal section:
                {
                    //cases:
                    //Y of section is smaller than Y of point to check, but passing point to check in X-range
                    //Y of section is equal to Y of point to check -> point lies on the section
                    if(((polygonSectionPoint1.X <= pointToCheck.X && polygonSectionPoint2.X >= pointToCheck.X)
                        || (polygonSectionPoint1.X >= pointToCheck.X && polygonSectionPoint2.X <= pointToCheck.X)))
                    {
                        // Strictly below only. A section at the same Y is handled by the
                        // on-section check below.
                        if (polygonSectionPoint1.Y < pointToCheck.Y)
                        {
                            numberOfSurfaceCrossings++;
                            continue;
                        }
                        if(polygonSectionPoint1.Y == pointToCheck.Y)
                        {
                            return countIfPointLiesOnSection;
                        }
                    }                    
                }
                else
                {
                    // Non-horizontal sections matter only when they sit exactly at the point's X,
                    // where the ray would run along them.
                    if(polygonSectionPoint1.X == pointToCheck.X)
                    {
                        //special case: end point of section is able to cross point to check
                        if ((polygonSectionPoint1.Y < pointToCheck.Y) && (polygonSectionPoint2.Y < pointToCheck.Y))
                        {
                            // Neighbours are found by exact endpoint match. If none is found, Find
                            // returns null, and the next line then throws.
                            Section sectionBefore = polygonSections.Find(x => x.GetPoint2() == polygonSectionPoint1);
                            Section sectionAfter = polygonSections.Find(x => x.GetPoint1() == polygonSectionPoint2);
                            // The vertical run is skipped when the neighbours on both sides
                            // continue the same way, so the ray only grazes the polygon there.
                            // Otherwise it counts as one crossing.
                            if ((sectionBefore.GetPoint1().X >= sectionBefore.GetPoint2().X)
                                ||
                                (sectionAfter.GetPoint1().X >= sectionAfter.GetPoint2().X))
                            {
                                if (sectionBefore.GetPoint1().X <= sectionBefore.GetPoint2().X)
                                {
                                    continue;
                                }
                                if (sectionAfter.GetPoint1().X <= sectionAfter.GetPoint2().X)
                                {
                                    continue;
                                }
                            }
                            numberOfSurfaceCrossings++;
                        }
                        else if((polygonSectionPoint1.Y <= pointToCheck.Y) || (polygonSectionPoint2.Y <= pointToCheck.Y))//sections that might be on point to check
                        {
                            return countIfPointLiesOnSection;
                        }
                    }
                }                
            }

            return (numberOfSurfaceCrossings % 2 == 1) ? true : false;
        }
        #endregion
    }
}
