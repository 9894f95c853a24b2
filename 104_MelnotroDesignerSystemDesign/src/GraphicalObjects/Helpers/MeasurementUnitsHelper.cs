/*
 * Converts lengths between screen points at 96 per inch, millimetres, mils, PDF points at 72 per
 * inch and coords at ten thousand per mil, and formats or parses length and angle text. Parsing
 * trims the text, reads an optional mm or mil suffix, parses with the invariant culture and
 * returns the length in points together with the unit system used. Formatting converts points into
 * the chosen system, rounds to a precision that may come from a DrawingDocument's options, and
 * appends the unit suffix. Angles are not converted; only their text form is handled.
 */
using System;
using System.Globalization;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Units;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers
{
    public static class MeasurementUnitsHelper
    {
        private const double MmsInInch = 25.4;
        private const double MilsInInch = 1000;
        private const double CoordsInMil = 10000;
        /// <summary>
        /// Ten million coords make one inch, so 96 points equal 10,000,000 coords and one coord is
        /// 0.0000096 points.
        /// </summary>
        private const double CoordsInInch = CoordsInMil * MilsInInch;
        private const double PointsInInch = 96;
        private const double PdfPtsInInch = 72;
        /// <summary>
        /// Math.Round accepts at most 15 fractional digits, so larger requested precisions are
        /// capped to this.
        /// </summary>
        private const int MaxPrecision = 15;

        private const string MmSuffix = "mm";
        private const string MilSuffix = "mil";
        private const string DegreeSuffix = "°";

        public static double PointsToMms(this double points)
        {
            // Divides by 96, then multiplies by 25.4: 96 points give 25.4 mm and 10 points give
            // about 2.6458 mm.
            return points/PointsInInch*MmsInInch;
        }

        public static double PointsToMils(this double points)
        {
            return points/PointsInInch*MilsInInch;
        }

        public static double PointsToCoords(this double points)
        {
            return points/PointsInInch*CoordsInInch;
        }

        public static double MmsToPoints(this double mms)
        {
            // Inverse of PointsToMms: 25.4 mm give 96 points, and 1 mm gives about 3.7795 points.
            return mms/MmsInInch*PointsInInch;
        }

        public static double MilsToPoints(this double mils)
        {
            // 1000 mils make one inch, so 1000 mils give 96 points and 10 mils give 0.96 points.
            return mils/MilsInInch*PointsInInch;
        }

        public static double PdfToPoints(this double pdfPts)
        {
            return pdfPts/PdfPtsInInch*PointsInInch;
        }

        public static double PointsToPdf(this double points)
        {
            // 72 PDF points per inch against 96 points, so 96 points give 72 PDF points.
            return points/PointsInInch*PdfPtsInInch;
        }

        public static Point PointsToPdf(this Point points)
        {
            return new Point(PointsToPdf(points.X), PointsToPdf(points.Y));
        }

        public static double CoordsToPoints(this double coords)
        {
            return coords/CoordsInInch*PointsInInch;
        }

        public static Point CoordsToPoints(this Point coords)
        {
            return new Point(CoordsToPoints(coords.X), CoordsToPoints(coords.Y));
        }

        public static Point CoordsToPoints(this RT_PCB.TCoordPoint coords)
        {
            return new Point(CoordsToPoints(coords.x), CoordsToPoints(coords.y));
        }

        public static Rect CoordsRectToPoints(this Basic.TCoordRect coordRect)
        {
            // A Rect built from two corner points spans both whichever corner is smaller, so
            // swapped x1/x2 or y1/y2 still give a valid rectangle.
            return new Rect(
                new Point(CoordsToPoints(coordRect.x1), CoordsToPoints(coordRect.y1)),
                new Point(CoordsToPoints(coordRect.x2), CoordsToPoints(coordRect.y2)));
        }

        public static double ParseLength(this string str, MeasurementSystem defaultSystem,
            out MeasurementSystem system)
        {
            double value;
            // Turns a failed parse into a FormatException naming the text; an unknown default
            // system can still throw the plain Exception raised inside TryParseLength.
            if (!str.TryParseLength(defaultSystem, out value, out system))
                throw new FormatException("Incorrect length string: " + str + ". Supported units are mm and mil.");
            return value;
        }

        public static bool TryParseLength(this string str, MeasurementSystem defaultSystem,
            out double value, out MeasurementSystem system)
        {
            // A null string throws here. Trimming lets ' 5mm ' parse, and NumberStyles.Float
            // allows trailing white space in the number part, so '5 mm' parses too.
            str = str.Trim();
            // Suffixes match case-insensitively, so 'MM' and 'Mil' work. Example: '2.5mm' parses
            // 2.5, which becomes about 9.449 points with system Metric.
            if (str.EndsWith(MmSuffix, StringComparison.OrdinalIgnoreCase))
            {
                system = MeasurementSystem.Metric;
                // Invariant culture means a comma decimal separator, as in '2,5mm', fails and
                // returns false.
                if (!double.TryParse(str.Substring(0, str.Length - MmSuffix.Length), NumberStyles.Float, CultureInfo.InvariantCulture,
                    out value)) return false;
                value = value.MmsToPoints();
                return true;
            }
            if (str.EndsWith(MilSuffix, StringComparison.OrdinalIgnoreCase))
            {
                system = MeasurementSystem.Imperial;
                if (!double.TryParse(str.Substring(0, str.Length - MilSuffix.Length), NumberStyles.Float, CultureInfo.InvariantCulture,
                    out value)) return false;
                value = value.MilsToPoints();
                return true;
            }
            // Without a suffix the number is read in defaultSystem: '10' with Imperial yields 0.96
            // points. system is assigned before parsing, so it holds defaultSystem even when false
            // is returned.
            system = defaultSystem;
            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return false;
            // Only Imperial and Metric are handled; any other default system throws a plain
            // Exception after a successful parse instead of returning false.
            if (defaultSystem == MeasurementSystem.Imperial)
                value = value.MilsToPoints();
            else if (defaultSystem == MeasurementSystem.Metric)
                value = value.MmsToPoints();
            else
                throw new Exception();
            return true;
        }

        public static string ToLengthString(this double points, MeasurementSystem system,
            string decimalSeparator = null, int precision = 4, bool showUnits = true)
        {
            // Passes no document, so precision here must not be -1, because that value asks
            // GetPrecisionFromDocumentIfNeeded to read options from the document.
            return ToLengthString(points, system, null, DocumentPrecisionType.PrimaryNominal, decimalSeparator,
                precision, showUnits);
        }

        public static string ToLengthString(this double points, MeasurementSystem system,
            DrawingDocument document, DocumentPrecisionType documentPrecisionType,
            string decimalSeparator = null, int precision = 4, bool showUnits = true)
        {
            // Capping comes before the document lookup below, so only a caller-supplied precision
            // is capped here.
            if (precision > MaxPrecision)
                precision = MaxPrecision;
            var sfx = string.Empty;
            // The suffix is chosen before conversion; with showUnits false an unknown system still
            // throws at the conversion step below.
            if (showUnits)
            {
                if (system == MeasurementSystem.Imperial)
                    sfx = MilSuffix;
                else if (system == MeasurementSystem.Metric)
                    sfx = MmSuffix;
                else
                    throw new Exception();
            }

            precision = GetPrecisionFromDocumentIfNeeded(document, documentPrecisionType, precision);

            double val;
            if (system == MeasurementSystem.Imperial)
                val = PointsToMils(points);
            else if (system == MeasurementSystem.Metric)
                val = PointsToMms(points);
            else
                throw new Exception();

            // Rounding happens in the target unit: 10 points in Metric give 2.645833..., which
            // rounds at 4 digits to '2.6458mm'. The double prints without trailing zeros, so 96
            // points in Imperial give '1000mil'.
            return DoubleToString(Math.Round(val, precision), decimalSeparator) + sfx;
        }

        private static string DoubleToString(this double value, string decimalSeparator)
        {
            string result;
            // A given separator goes into a fresh NumberFormatInfo with otherwise
            // culture-independent defaults, so ',' gives '2,6458'; without one the invariant '.'
            // is used.
            if (decimalSeparator != null)
            {
                result = value.ToString(new NumberFormatInfo {NumberDecimalSeparator = decimalSeparator});
            }
            else
            {
                result = value.ToString(CultureInfo.InvariantCulture);
            }
            return result;
        }

        private static int GetPrecisionFromDocumentIfNeeded(DrawingDocument document,
            DocumentPrecisionType documentPrecisionType, int precision)
        {
            // Only -1 means use the document. It then reads one of four DocumentOptions precisions
            // chosen by documentPrecisionType and needs a non-null document; any other precision
            // is returned unchanged.
            if (precision == -1)
            {
                switch (documentPrecisionType)
                {
                    case DocumentPrecisionType.PrimaryNominal:
                        precision = document.DocumentOptions.PrimaryNominalPrecision;
                        break;
                    case DocumentPrecisionType.PrimaryTolerance:
                        precision = document.DocumentOptions.PrimaryTolerancePrecision;
                        break;
                    case DocumentPrecisionType.DualNominal:
                        precision = document.DocumentOptions.DualNominalPrecision;
                        break;
                    case DocumentPrecisionType.DualTolerance:
                        precision = document.DocumentOptions.DualTolerancePrecision;
                        break;
                    default:
                        throw new Exception();
                }
            }

            return precision;
        }

        public static string ToAngleString(this double degrees, int precision, bool showUnits,
            string decimalSeparator = null, DrawingDocument document = null,
            DocumentPrecisionType documentPrecisionType = DocumentPrecisionType.PrimaryNominal)
        {
            // Here the document lookup runs before the cap, so a precision taken from the document
            // is capped as well.
            precision = GetPrecisionFromDocumentIfNeeded(document, documentPrecisionType, precision);
            if (precision > MaxPrecision)
                precision = MaxPrecision;
            var sfx = string.Empty;
            if (showUnits)
            {
                sfx = DegreeSuffix;
            }
            // Degrees are rounded but not converted: 45.12345 at precision 2 gives '45.12°'.
            return Math.Round(degrees, precision).DoubleToString(decimalSeparator) + sfx;
        }

        public static bool TryParseAngle(this string str, out double value)
        {
            str = str.Trim();
            // Replace strips every degree sign, not only the trailing one. Text without the sign
            // is also read as degrees, so '30' and '30°' both give 30.
            if (str.EndsWith(DegreeSuffix, StringComparison.OrdinalIgnoreCase))
            {
                if (!double.TryParse(str.Replace(DegreeSuffix, ""), NumberStyles.Float, CultureInfo.InvariantCulture,
                    out value)) return false;
                return true;
            }
            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return false;
            return true;
        }

        public static double ParseAngle(this string str)
        {
            double value;
            if (!TryParseAngle(str, out value))
                throw new FormatException("Incorrect angle string: " + str + ". Supported units are degrees.");
            return value;
        }
    }
}
