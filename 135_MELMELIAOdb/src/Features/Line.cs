/*
 * Models a line feature with start and end points in mm and a polarity, while the symbol and
 * orientation live in the base Feature, whose text ToString embeds. The internal extension helpers
 * read fields from a LineRecordTextParser. Numeric fields become mm through the parser's units,
 * and pairs of fields become points or sizes. Single-character fields map to polarity, yes/no or
 * curve type, and an unexpected character raises an OdbException carrying the parser's current
 * file location.
 */
using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Feature representing a contiguous line segment.
    /// </summary>
    public class Line : Feature {
        /// <inheritdoc/>
        public override string Name => "Line";
        /// <summary>Start location in mm.</summary>
        public PointF Start { get; }
        /// <summary>End location in mm.</summary>
        public PointF End { get; }
        /// <summary>Feature polarity.</summary>
        public Polarity Polarity { get; }
        /// <summary/>
        public Line(ISymbol symbol, Orientation orientation, PointF start, PointF end, Polarity polarity) : base(symbol, orientation) {
            Start = start;
            End = end;
            Polarity = polarity;
        }
        /// <inheritdoc/>
        public override string ToString() => $"Line {base.ToString()} ({Start.X},{Start.Y})->({End.X},{End.Y}) Polarity={Polarity}";
    }
    
    internal static class LineRecordTextParserExtensions {
        public static PointF ParsePoint(this LineRecordTextParser parser, int fieldIndex) {
            return new PointF(parser.FieldAsFloatInMm(fieldIndex), parser.FieldAsFloatInMm(fieldIndex + 1));
        }

        public static SizeF ParseSize(this LineRecordTextParser parser, int fieldIndex) {
            return new SizeF(parser.FieldAsFloatInMm(fieldIndex), parser.FieldAsFloatInMm(fieldIndex + 1));
        }

        /// <summary>
        /// Reads fields i and i+1 as the lower-left corner and i+2 and i+3 as the upper-right one,
        /// so converted values 1, 2, 4, 6 give a rectangle at (1,2) sized 3 x 4.
        /// </summary>
        public static RectangleF ParseRectangle(this LineRecordTextParser parser, int fieldIndex) {
            // NOTE: Coordinates of rectangle are always lower left and upper right
            var llPoint = parser.ParsePoint(fieldIndex);
            var urPoint = parser.ParsePoint(fieldIndex + 2);
            return new RectangleF(llPoint.X, llPoint.Y, urPoint.X - llPoint.X, urPoint.Y - llPoint.Y);
        }

        /// <summary>
        /// Every point, size and rectangle helper goes through this conversion, so the results are
        /// in mm whatever units the parser reports.
        /// </summary>
        public static float FieldAsFloatInMm(this LineRecordTextParser parser, int fieldIndex) {
            var v = parser.FieldAsFloat(fieldIndex);
            return UnitConversion.FeatureLengthToMm(v, parser.Units);
        }
        
        public static Polarity ParsePolarity(this LineRecordTextParser parser, int fieldIndex) {
            var tag = parser.FieldAsChar(fieldIndex);
            // The character code is compared with byte constants, and the error message casts it
            // back to char so the bad letter is readable.
            switch (tag) {
                case (byte) 'N': return Polarity.Negative;
                case (byte) 'P': return Polarity.Positive;
                default: throw new OdbException(parser.CurrentFileLocation, $"Invalid polarity value: '{(char) tag}'");
            }
        }
        
        public static bool ParseYesNo(this LineRecordTextParser parser, int fieldIndex) {
            var tag = parser.FieldAsChar(fieldIndex);
            switch (tag) {
                case (byte) 'N': return false;
                case (byte) 'Y': return true;
                default: throw new OdbException(parser.CurrentFileLocation, $"Invalid yes/no value: '{(char) tag}'");
            }
        }

        /// <summary>
        /// Reuses yes/no parsing, where Y means clockwise and N anticlockwise. On failure the
        /// exception is rethrown at the same location, with a curve-type message showing the whole
        /// field text.
        /// </summary>
        public static CurveType ParseCurveType(this LineRecordTextParser parser, int fieldIndex) {
            try {
                return parser.ParseYesNo(fieldIndex) ? CurveType.Clockwise : CurveType.Anticlockwise;
            }
            catch (OdbException e) {
                throw new OdbException(e.Location, "Invalid polygon curve type: '" + parser.FieldAsString(fieldIndex) + "'");
            }
        }
    }
}
