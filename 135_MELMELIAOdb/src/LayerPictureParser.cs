/*
 * Reads a picture file made of two lines. The first names an image relative to the picture file's
 * own directory, and the second holds seven '|'-separated values. Parse reads them in that order
 * through ReadNextLine, which moves a byte position and a line counter shared by every read. It
 * then builds a LayerImage from the archive, the combined image path, an affine matrix and an
 * opacity.
 */
using System;
using System.Text;
using System.Drawing.Drawing2D;
using System.Globalization;
using MELMELIA.Odb.Archive;
using MELMELIA.Common;
using MELMELIA.Odb.Images;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Parses a picture file
    /// </summary>
    internal class LayerPictureParser
    {
        /// <summary>
        /// Four matrix elements, two translations and an alpha value.
        /// </summary>
        private const int ExpectedNumParameters = 7;

        private int m_pos = 0;
        private uint m_lineNo = 0;

        public LayerPictureParser(IArchive archive, FileContents data, string filename, Units units)
        {
            m_archive = archive;
            m_data = data;
            m_filename = filename;
            m_units = units;
        }

        /// <summary>
        /// Parse an image file and all its parameters
        /// </summary>
        public LayerImage Parse()
        {
            string imageFile = ReadFilename();

            (Matrix transform, Opacity alpha) = ParseParameters();

            return new LayerImage(m_archive, imageFile, transform, alpha);
        }

        /// <summary>
        /// Read name of image file
        /// </summary>
        private string ReadFilename()
        {
            string filename = ReadNextLine();

            if (filename.Length == 0)
            {
                throw new OdbException(CurrentLocation, "Invalid picture file: no image specified");
            }

            // The image name is resolved relative to the directory that holds the picture file.
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_filename), filename);
        }

        /// <summary>
        /// Parse the various picture parameters
        /// </summary>
        private (Matrix transform, Opacity alpha) ParseParameters()
        {
            string parameterLine = ReadNextLine();

            // A line such as "1|0|0|1|10|20|255" gives the identity rotation, a translation of
            // (10, 20) in file units and full opacity.
            string[] parameterValues = parameterLine.Split('|');

            if (parameterValues.Length != ExpectedNumParameters)
            {
                throw new OdbException(CurrentLocation,
                    $"Invalid picture file: unexpected number of parameters specified: expected {ExpectedNumParameters}, found {parameterValues.Length}");
            }

            float m11 = ParseFloat(parameterValues[0]);
            float m12 = ParseFloat(parameterValues[1]);
            float m21 = ParseFloat(parameterValues[2]);
            float m22 = ParseFloat(parameterValues[3]);
            float transX = ParseFloat(parameterValues[4]);
            // Only the translations are converted to millimetres from the given units; the four
            // matrix elements are kept as read.
            transX = UnitConversion.SymbolLengthToMm(transX, m_units);
            float transY = ParseFloat(parameterValues[5]);
            transY = UnitConversion.SymbolLengthToMm(transY, m_units);

            Opacity alpha = ParseAlpha(parameterValues[6]);

            var transform = new Matrix(m11, m12, m21, m22, transX, transY);

            return (transform, alpha);
        }

        private float ParseFloat(string value)
        {
            // Exponents and thousands separators are not accepted, and the invariant culture fixes
            // '.' as the decimal point.
            const NumberStyles FloatStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;

            if (float.TryParse(value, FloatStyle, CultureInfo.InvariantCulture, out float result))
            {
                return result;
            }

            throw new OdbException("Invalid float value: '" + value + "'");
        }

        private Opacity ParseAlpha(string value)
        {
            const int AlphaMinValue = 0;
            const int AlphaMaxValue = 255;

            // Values outside 0–255 and values that are not integers both end in the exception
            // below.
            if (int.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out int intResult))
            {
                if (intResult >= AlphaMinValue && intResult <= AlphaMaxValue)
                {
                    return new Opacity(intResult);
                }
            }

            throw new OdbException("Invalid alpha value: '" + value + "'");
        }

        /// <summary>
        /// Read the next line-separated portion of data
        /// </summary>
        private string ReadNextLine()
        {
            if (AtEof)
            {
                throw new OdbException(CurrentLocation, "Invalid picture file: unexpected end of file");
            }

            // Scan gives the newline's position or the end of the data, so a last line without a
            // newline is still read whole.
            int endOfLine = m_data.Scan('\n', m_pos, m_data.Length);

            // Strip off the carriage return too, if there is one
            string line = m_data.GetString(m_pos, endOfLine - m_pos).Trim();

            // Skipping past the newline puts m_pos at or beyond the data length after the last
            // line, which makes AtEof true.
            m_pos = endOfLine + 1;
            m_lineNo++;

            return line;
        }

        private bool AtEof
        {
            get { return m_pos >= m_data.Length; }
        }

        private FileLocation CurrentLocation
        {
            get { return new FileLocation(m_filename, m_lineNo); }
        }

        private readonly IArchive m_archive;
        private readonly FileContents m_data;
        private readonly string m_filename;
        private readonly Units m_units;
    }
}
