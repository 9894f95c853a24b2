using System;
using System.Linq;
using Net.Code.Csv;

namespace MELMELIA.Common
{
    public static class CsvUtils
    {
        /// <summary>
        /// Samples the first record in a CSV file to determine the delimiter
        /// </summary>
        /// <param name="ioContext">IO context</param>
        /// <param name="filename">Path to CSV file</param>
        /// <returns>CsvLayout object containing the detected layout; otherwise, the default layout</returns>
        public static CsvLayout DetectCsvLayout(IIoContext ioContext, string filename)
        {
            // Only the first line is read. Disposing the reader at the end of the block also
            // closes the stream it wraps.
            using (var stream = new System.IO.StreamReader(ioContext.OpenStream(filename, System.IO.FileAccess.Read, true), System.Text.Encoding.UTF8))
            {
                var firstLine = stream.ReadLine();
                if (firstLine == null)
                {
                    // ThrowParseException always throws, so an empty file never reaches the
                    // counting below with a null line.
                    ThrowParseException(filename, 1, "Unexpected end of file");
                }

                var numCommas = firstLine.Count(c => c == ',');
                var numSemicolons = firstLine.Count(c => c == ';');

                // This fails only when both counts are under 3. For example, "a;b;c" (2
                // semicolons, 0 commas) throws, while "A,B,C,D" (3 commas) passes.
                if ((numCommas < 3) && (numSemicolons < 3))
                {
                    ThrowParseException(filename, 1, "Failed to determine delimiter");
                }

                // A tie goes to semicolons, so a line with 3 of each yields ';'.
                if (numCommas > numSemicolons)
                {
                    return new CsvLayout('"', ',', '"', '#', false);
                }
                else
                {
                    return new CsvLayout('"', ';', '"', '#', false);
                }
            }

        }

        /// <summary>
        /// This never returns normally, which is why callers need no return after calling it.
        /// </summary>
        private static void ThrowParseException(string filename, uint lineNumber, string message, Exception innerException = null)
        {
            var location = new FileLocation(filename, lineNumber);
            throw new ParseException(location, message, innerException);
        }
    }
}
