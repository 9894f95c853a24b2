/*
 * Unit conversion and formatting contract in which every conversion has points on one side,
 * against coords, millimetres, mils or PDF units. It also parses and formats lengths and angles.
 * The formatting overloads can take a drawing document and a DocumentPrecisionType, plus optional
 * separator, precision and unit-label arguments.
 */
using Basic;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.Interfaces.Units
{
    public interface IMeasurementUnitsService
    {
        double          PointsToCoords ( double points );
        double          PointsToMms ( double points );
        double          PointsToMils ( double points );

        double          MmsToPoints ( double mms );
        double          MilsToPoints ( double mils );

        double          CoordsToPoints ( double coords );
        Point           CoordsToPoints ( Point coords );
        /// <summary>
        /// CoordsToPoints has three overloads: a scalar, a WPF Point and an RT_PCB.TCoordPoint.
        /// </summary>
        Point           CoordsToPoints ( RT_PCB.TCoordPoint coords );

        double          PdfToPoints ( double pdf );
        double          PointsToPdf ( double points );
        Point           PointsToPdf ( Point points );

        Rect            CoordsRectToPoints ( TCoordRect coordRect );

        bool            TryParseLength ( string str, MeasurementSystem defaultSystem, out double value, out MeasurementSystem system );
        /// <summary>
        /// Reports the parsed system through an out parameter, like the Try form above, but returns
        /// the value directly.
        /// </summary>
        double          ParseLength ( string str, MeasurementSystem defaultSystem, out MeasurementSystem system);       

        /// <summary>
        /// By default decimalSeparator is null, precision is 4 and units are shown.
        /// </summary>
        string          ToLengthString ( double points, MeasurementSystem system, string decimalSeparator = null, int precision = 4, bool showUnits = true );

        /// <summary>
        /// This overload adds a document and a DocumentPrecisionType and keeps the same optional
        /// defaults.
        /// </summary>
        string          ToLengthString(double points, MeasurementSystem system, DrawingDocument document,
            DocumentPrecisionType documentPrecisionType, string decimalSeparator = null, int precision = 4,
            bool showUnits = true);

        bool            TryParseAngle ( string str, out double value );
        double          ParseAngle ( string str );
        /// <summary>
        /// document defaults to null and documentPrecisionType to PrimaryNominal, so an angle can
        /// be formatted without a document.
        /// </summary>
        string          ToAngleString ( double degrees, int precision, bool showUnits, string decimalSeparator = null, DrawingDocument document = null, DocumentPrecisionType documentPrecisionType = DocumentPrecisionType.PrimaryNominal );
    }
}
