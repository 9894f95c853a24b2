/*
 * Exposes the static MeasurementUnitsHelper as an injectable IMeasurementUnitsService export. Each
 * method forwards its arguments unchanged, out parameters included, and returns the helper's
 * result without adding state, checks or caching. The conversions cover points against
 * millimetres, mils, PDF points and coords, including overloads for Point, TCoordPoint and
 * TCoordRect. The formatting and parsing methods cover lengths in a MeasurementSystem and angles.
 * How each value is computed, and what happens on bad input, is decided entirely by the helper.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Basic;
using RT_PCB;

namespace Melnotro.Designer.SdDrawing.Implementation.Math
{
    /// <see cref="IMeasurementUnitsService"/>
    [Export(typeof(IMeasurementUnitsService))]
    public class MeasurementUnitsService : IMeasurementUnitsService
    {
        /// <see cref="IMeasurementUnitsService.PointsToMms"/>
        public double PointsToMms(double points)
        {
            return MeasurementUnitsHelper.PointsToMms(points);
        }

        /// <see cref="IMeasurementUnitsService.PointsToMils"/>
        public double PointsToMils(double points)
        {
            return MeasurementUnitsHelper.PointsToMils(points);
        }

        /// <see cref="IMeasurementUnitsService.PointsToCoords"/>
        public double PointsToCoords(double points)
        {
            return MeasurementUnitsHelper.PointsToCoords(points);
        }

        /// <see cref="IMeasurementUnitsService.MmsToPoints"/>
        public double MmsToPoints(double mms)
        {
            return MeasurementUnitsHelper.MmsToPoints(mms);
        }

        /// <see cref="IMeasurementUnitsService.MilsToPoints"/>
        public double MilsToPoints(double mils)
        {
            return MeasurementUnitsHelper.MilsToPoints(mils);
        }

        /// <see cref="IMeasurementUnitsService.PdfToPoints"/>
        public double PdfToPoints(double pdfPts)
        {
            return MeasurementUnitsHelper.PdfToPoints(pdfPts);
        }

        /// <see cref="IMeasurementUnitsService.PointsToPdf(double)"/>
        public double PointsToPdf(double points)
        {
            return MeasurementUnitsHelper.PointsToPdf(points);
        }

        /// <see cref="IMeasurementUnitsService.PointsToPdf(System.Windows.Point)"/>
        public Point PointsToPdf(Point points)
        {
            return MeasurementUnitsHelper.PointsToPdf(points);
        }

        /// <see cref="IMeasurementUnitsService.CoordsToPoints(double)"/>
        public double CoordsToPoints(double coords)
        {
            return MeasurementUnitsHelper.CoordsToPoints(coords);
        }

        /// <see cref="IMeasurementUnitsService.CoordsToPoints(System.Windows.Point)"/>
        public Point CoordsToPoints(Point coords)
        {
            return MeasurementUnitsHelper.CoordsToPoints(coords);
        }

        /// <see cref="IMeasurementUnitsService.CoordsToPoints(TCoordPoint)"/>
        public Point CoordsToPoints(TCoordPoint coords)
        {
            // TCoordPoint and TCoordRect come from the imported Basic or RT_PCB namespaces, and
            // this class only passes them through.
            return MeasurementUnitsHelper.CoordsToPoints(coords);
        }

        /// <see cref="IMeasurementUnitsService.CoordsRectToPoints"/>
        public Rect CoordsRectToPoints(TCoordRect coordRect)
        {
            return MeasurementUnitsHelper.CoordsRectToPoints(coordRect);
        }

        /// <see cref="IMeasurementUnitsService.ParseLength"/>
        public double ParseLength(string str, MeasurementSystem defaultSystem, out MeasurementSystem system)
        {
            // defaultSystem is handed to the helper as is. The system taken from the string comes
            // back through the out parameter, exactly as the helper sets it.
            return MeasurementUnitsHelper.ParseLength(str, defaultSystem, out system);
        }

        /// <see cref="IMeasurementUnitsService.TryParseLength"/>
        public bool TryParseLength(string str, MeasurementSystem defaultSystem, out double value, out MeasurementSystem system)
        {
            // This is the try form of ParseLength. value and system hold whatever the helper
            // leaves in them, including when parsing fails.
            return MeasurementUnitsHelper.TryParseLength(str, defaultSystem, out value, out system);
        }

        /// <see cref="IMeasurementUnitsService.ToLengthString"/>
        public string ToLengthString(
            double points,
            MeasurementSystem system,
            string decimalSeparator = null,
            int precision = 4,
            bool showUnits = true)
        {
            // Default arguments (null separator, precision 4, units shown) are bound at the call
            // site from the static type used. Callers that go through IMeasurementUnitsService
            // therefore get the interface's defaults, not these.
            return MeasurementUnitsHelper.ToLengthString(points, system, decimalSeparator, precision, showUnits);
        }

        /// <see cref="IMeasurementUnitsService.ToLengthString"/>
        public string ToLengthString(
            double points,
            MeasurementSystem system,
            DrawingDocument document,
            DocumentPrecisionType documentPrecisionType,
            string decimalSeparator = null,
            int precision = 4,
            bool showUnits = true)
        {
            // This document-aware overload passes the document and DocumentPrecisionType on
            // together with the remaining arguments, in the helper's parameter order.
            return MeasurementUnitsHelper.ToLengthString(points, system, document, documentPrecisionType, decimalSeparator, precision, showUnits);
        }

        /// <see cref="IMeasurementUnitsService.ToAngleString"/>
        public string ToAngleString(double degrees, int precision, bool showUnits, string decimalSeparator = null, DrawingDocument document = null, DocumentPrecisionType documentPrecisionType = DocumentPrecisionType.PrimaryNominal)
        {
            // document defaults to null and the precision type to PrimaryNominal. Both reach the
            // helper exactly as received.
            return MeasurementUnitsHelper.ToAngleString(degrees, precision, showUnits, decimalSeparator, document, documentPrecisionType);
        }

        /// <see cref="IMeasurementUnitsService.TryParseAngle"/>
        public bool TryParseAngle(string str, out double value)
        {
            // Failure is reported only through the return value, and value is whatever the helper
            // assigned.
            return MeasurementUnitsHelper.TryParseAngle(str, out value);
        }

        /// <see cref="IMeasurementUnitsService.ParseAngle"/>
        public double ParseAngle(string str)
        {
            // Unlike TryParseAngle, this has no failure channel of its own, so how bad input is
            // handled is left to the helper.
            return MeasurementUnitsHelper.ParseAngle(str);
        }
    }
}
