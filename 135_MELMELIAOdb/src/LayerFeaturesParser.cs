/*
 * Turns the line records of one layer features file into a collection of features. Parse hands the
 * file to a LineRecordTextParser, which calls NextRecord once per record. NextRecord picks a field
 * parser by record type and keeps any feature it returns. Surface records are gathered by a
 * SurfaceParser that reads from the same record parser, and the surface end record yields the
 * finished surface. Symbol indices are resolved through a table built lazily from the '$' names
 * read so far, and warnings from the record parser and the symbol factory flow into one replaying
 * stream.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using MELMELIA.Odb.Archive;
using MELMELIA.Errors;
using MELMELIA.Odb.Features;
using MELMELIA.Odb.Parsers.Features;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Parses a layer Features record file stream
    /// </summary>
    internal class LayerFeaturesParser : IWarningsSource
    {
        /// <summary>
        /// The next line record within the file stream is parsed and handled
        /// </summary>
        private bool NextRecord(LineRecordType recordType)
        {
            Feature feature = null;

            // Units and feature-count records only change parser state and produce no feature;
            // record types not listed here are ignored.
            switch (recordType.Value)
            {
                case LineRecordTypes.Units:
                    ParseUnits();
                    break;

                case LineRecordTypes.NumFeatures:
                    ParseNumFeatures();
                    break;

                case LineRecordTypes.Arc:
                    feature = ParseArc();
                    break;

                case LineRecordTypes.Line:
                    feature = ParseLine();
                    break;

                case LineRecordTypes.Pad:
                    feature = ParsePad();
                    break;

                case LineRecordTypes.Text:
                    feature = ParseText();
                    break;

                case LineRecordTypes.Barcode:
                    feature = ParseBarcode();
                    break;

                // A surface spans several records: StartNew opens it, the contour records below
                // add to it, and only the end record returns a feature.
                case LineRecordTypes.SurfaceStart:
                    m_surfaceParser.StartNew(recordType);
                    break;

                case LineRecordTypes.SurfaceLine:
                case LineRecordTypes.SurfaceArc:
                case LineRecordTypes.SurfaceCutout:
                case LineRecordTypes.SurfaceConvolution:
                    m_surfaceParser.NextRecord(recordType);
                    break;

                case LineRecordTypes.SurfaceEnd:
                    feature = m_surfaceParser.Finish();
                    break;
            }

            if (feature != null)
            {
                m_features.Add(feature);
            }

            // Returning true on every record keeps the record parser reading to the end of the
            // file.
            return true;
        }

        /// <summary>
        /// Collection of all parsed features in the layer
        /// </summary>
        private readonly IntKeyCollection<Feature> m_features = new IntKeyCollection<Feature>();

        /// <summary>
        /// Path of user-defined symbols from the job matrix
        /// </summary>
        public UserDefinedSymbolPath Path { get; set; } = UserDefinedSymbolPath.Null;

        private readonly LineRecordTextParser m_records;
        private readonly FileContents m_data;
        private readonly IUserDefinedSymbols m_userDefinedSymbols;
        private readonly SurfaceParser m_surfaceParser;

        public IObservable<Warning> Warnings { get { return m_warnings; } }
        /// <summary>
        /// A ReplaySubject buffers warnings, so a subscriber that attaches after Parse still
        /// receives the ones already raised.
        /// </summary>
        private readonly ReplaySubject<Warning> m_warnings = new ReplaySubject<Warning>();
        
        /// <summary>
        /// Reads through to the record parser, so the value can change during Parse when the file
        /// has a UNITS record.
        /// </summary>
        public Units Units { get { return m_records.Units; } }
        
        public LayerFeaturesParser(FileContents data, string filename, Units units, IUserDefinedSymbols userDefinedSymbols)
        {
            m_data = data;

            // The record parser starts in the caller's units and calls back into NextRecord for
            // each record it recognises.
            m_records = new LineRecordTextParser(data, filename)
            {
                Units = units,
                OnNextRecord = NextRecord
            };

            m_userDefinedSymbols = userDefinedSymbols;

            // The surface parser shares m_records and reads the fields of whatever record is
            // current when it is called.
            m_surfaceParser = new SurfaceParser(m_records);

            m_warnings.SubscribeTo(m_records);
        }

        /// <summary>
        /// Parse features and return every feature in the layer
        /// </summary>
        public IntKeyCollection<Feature> Parse()
        {
            // Parsing runs synchronously; by the time it returns, NextRecord has filled
            // m_features.
            m_records.Parse();

            return m_features;
        }

        /// <summary>
        /// Stays null until the first symbol lookup, so the table only holds '$' names read before
        /// the first feature that references a symbol.
        /// </summary>
        private IntKeyCollection<SymbolWithRotation> m_symbols;

        /// <summary>
        /// Return the string representation of the feature file
        /// </summary>
        public override string ToString()
        {
            return m_records.ToString();
        }

        private void ParseSymbolNames()
        {
            try
            {
                // The factory uses the units in effect at the first symbol lookup.
                var symbolFactory = new SymbolFactory(m_records.Units, m_userDefinedSymbols);
                m_warnings.SubscribeTo(symbolFactory);

                m_symbols = symbolFactory.CreateAll(m_records.SymbolNames, Path);
            }
            catch (OdbException ex) when (ex.Location.IsEmpty)
            {
                // Errors raised without a location are rethrown with the current file line.
                throw new OdbException(m_records.CurrentFileLocation, ex.Message, ex.InnerException);
            }
        }

        private void ParseUnits()
        {
            m_records.AssertMinimumFieldCount(1);
            string units = m_records.FieldAsString(0);

            // The match is exact and case-sensitive, so "mm" or "Inch" throws.
            switch (units)
            {
                case "MM":
                    m_records.Units = Units.Metric;
                    break;

                case "INCH":
                    m_records.Units = Units.Imperial;
                    break;

                default:
                    throw new OdbException(m_records.CurrentFileLocation, $"Invalid UNITS value: '{units}'");
            }
        }

        private void ParseNumFeatures()
        {
            m_records.AssertMinimumFieldCount(1);
            // A negative count is rejected below; otherwise the capacity is capped by the data
            // length, so a declared count of 5000 in a 1200-byte file reserves 1200 slots.
            var numFeatures = m_records.FieldAsInt(0);

            if (numFeatures < 0)
            {
                throw new OdbException($"Invalid number of features: {numFeatures}");
            }

            // Every feature occupies at least one line, so the file size bounds the count
            m_features.Capacity = (int)Math.Min(numFeatures, m_data.Length);
        }

        private Arc ParseArc()
        {
            // Fields 0–5 hold three points as x,y pairs, field 6 holds the symbol index, field 7
            // the polarity and field 9 the curve type.
            m_records.AssertMinimumFieldCount(10);

            var (symbol, rotation) = GetSymbol(6);

            return new Arc(
                symbol, rotation,
                    m_records.ParsePoint(0),
                    m_records.ParsePoint(2),
                    m_records.ParsePoint(4),
                m_records.ParsePolarity(7),
                m_records.ParseCurveType(9)
                );
        }

        private Line ParseLine()
        {
            // Fields 0–3 hold two points, field 4 the symbol index and field 5 the polarity.
            m_records.AssertMinimumFieldCount(7);

            var (symbol, rotation) = GetSymbol(4);
            
            return new Line(
                symbol, rotation,
                    m_records.ParsePoint(0),
                    m_records.ParsePoint(2),
                m_records.ParsePolarity(5)
                );
        }

        private Pad ParsePad()
        {
            // Fields 0–1 hold the point, 2 the symbol index, 3 the polarity and 5 the orientation.
            m_records.AssertMinimumFieldCount(6);

            var (symbol, rotation) = GetSymbol(2);
            
            // The pad's orientation combines the rotation carried by the symbol with the
            // orientation encoded in the record.
            Orientation orientation = rotation + ParseOrientation(5).orientation;

            return new Pad(
                symbol, orientation,
                    m_records.ParsePoint(0),
                m_records.ParsePolarity(3)
                );
        }

        private TextFeature ParseText()
        {
            // The orientation sits at field 4; an extended orientation takes two fields, so every
            // later field moves by fieldOffset.
            m_records.AssertMinimumFieldCount(10);

            (Orientation orientation, int fieldOffset) = ParseOrientation(4);
            
            bool ParseVersionField()
            {
                // With a legacy orientation the version is field 9; with an extended orientation
                // such as "8 45" it moves to field 10.
                int version = m_records.FieldAsInt(9 + fieldOffset);

                switch (version)
                {
                    case 0:
                        return true;

                    case 1:
                        return false;

                    default:
                        throw new OdbException($"Invalid value for the text 'version' field: {version}. The value should be 0 or 1.");
                }
            }

            // Record structure peculiarity:
            // If orientation is > 7 then two fields are used to specify the orientation.
            // All exclusive versions of the record will have a larger field count,
            // because of this the offset is only needed by records with a larger
            // minimum field count.
            if (fieldOffset > 0)
            {
                m_records.AssertMinimumFieldCount(10 + fieldOffset);
            }

            // Size, width factor, text and version fields all sit after the orientation, so they
            // are read at their index plus fieldOffset.
            return new TextFeature(
                m_records.ParsePoint(0),
                m_records.FieldAsString(2),
                m_records.ParsePolarity(3),
                orientation,
                m_records.ParseSize(5 + fieldOffset),
                m_records.FieldAsFloat(7 + fieldOffset),
                m_records.FieldAsString(8 + fieldOffset),
                ParseVersionField()
                );
        }

        private BarcodeFeature ParseBarcode()
        {
            // The orientation is field 5, so the width, height and yes/no flags from field 7
            // onward move by one when it uses two fields.
            m_records.AssertMinimumFieldCount(15);

            (Orientation orientation, int fieldOffset) = ParseOrientation(5);

            BarcodeFeature.TextPosition GetTextPosition()
            {
                const byte BelowTextPosition = (byte)'B';
                const byte AboveTextPosition = (byte)'T';

                // When the flag at field 12 is "no", field 13 is never read and the text is
                // hidden.
                if (!m_records.ParseYesNo(12 + fieldOffset))
                {
                    return BarcodeFeature.TextPosition.Hidden;
                }

                byte textPosition = m_records.FieldAsChar(13 + fieldOffset);

                switch (textPosition)
                {
                    case BelowTextPosition:
                        return BarcodeFeature.TextPosition.Below;

                    case AboveTextPosition:
                        return BarcodeFeature.TextPosition.Above;

                    default:
                        throw new OdbException($"Invalid barcode text position: '{(char)textPosition}'");
                }
            }

            // Record structure peculiarity
            // If orientation is > 7 then two fields are used to specify the orientation.
            // All exclusive versions of the record will have a larger field count,
            // because of this the offset is only needed by records with a larger
            // minimum field count.
            if (fieldOffset > 0)
            {
                m_records.AssertMinimumFieldCount(15 + fieldOffset);
            }

            // The two size fields are converted to millimetres as they are read.
            return new BarcodeFeature(
                m_records.ParsePoint(0),
                m_records.FieldAsString(3),
                m_records.ParsePolarity(4),
                orientation,
                m_records.FieldAsFloatInMm(7 + fieldOffset),
                m_records.FieldAsFloatInMm(8 + fieldOffset),
                m_records.ParseYesNo(9 + fieldOffset),
                m_records.ParseYesNo(10 + fieldOffset),
                m_records.ParseYesNo(11 + fieldOffset),
                GetTextPosition(),
                m_records.FieldAsString(14 + fieldOffset)
                );
        }

        private SymbolWithRotation GetSymbol(int fieldIndex)
        {
            // The symbol table is built on first use, from the names the record parser has
            // collected so far.
            if (m_symbols == null)
            {
                ParseSymbolNames();
            }

            int index = m_records.FieldAsInt(fieldIndex);

            // A negative index is rejected before the lookup.
            if (index < 0)
            {
                throw new OdbException(m_records.CurrentFileLocation, $"Invalid symbol index: {index}");
            }

            var symbol = m_symbols[index];

            // A lookup that finds no symbol is reported with the current file line.
            if (symbol.Symbol == null)
            {
                throw new OdbException(m_records.CurrentFileLocation, $"Could not find symbol name with index {index}");
            }

            return symbol;
        }

        /// <summary>
        /// Parse an odb++ encoded orientation
        /// </summary>
        /// <returns>The orientation value and the offset of subsequent fields</returns>
        private (Orientation orientation, int fieldOffset) ParseOrientation(int fieldIndex)
        {
            // Values 0–7 select a fixed legacy orientation; 8 and 9 mean the next field holds a
            // free rotation angle, with 9 also mirroring.
            const int ExtendedOrientationRotationEncoding = 8;
            const int ExtendedOrientationMirroredEncoding = 9;

            int encodedValue = m_records.FieldAsInt(fieldIndex);

            // Any value outside 0–9 throws, for example 10 or -1.
            if (encodedValue < 0 || encodedValue > ExtendedOrientationMirroredEncoding)
            {
                throw new OdbException(m_records.CurrentFileLocation, $"Invalid orientation: {encodedValue}");
            }

            if (encodedValue < ExtendedOrientationRotationEncoding)
            {
                // Orientation is encoded as an index into Orientation.Legacy
                return (Orientation.Legacy[encodedValue], 0);
            }
            else
            {
                // For example, "9 30" gives a mirrored orientation rotated by 30 with offset 1,
                // while "3" gives Legacy[3] with offset 0.
                float rotation = m_records.FieldAsFloat(fieldIndex + 1);
                bool mirrored = (encodedValue == ExtendedOrientationMirroredEncoding);

                return (new Orientation(rotation, mirrored), 1);
            }
        }
    }
}
