using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.IO
{
    public static class CsvUtils
    {
        public static char DetectCsvDelimiter(IIoContext ioContext, string filename)
        {
            using (var reader = new StreamReader(ioContext.Open(filename, FileAccess.Read, true), Encoding.UTF8))
            {
                string firstLine = reader.ReadLine();
                if (firstLine == null)
                    ThrowParseException(filename, 1, "Unexpected end of file");

                int commaCount = firstLine.Count(c => c == ',');
                int semicolonCount = firstLine.Count(c => c == ';');

                // At least three of one delimiter are required; for example, 'a,b,c,d' has three
                // commas and no semicolons, so ',' is returned.
                if (commaCount < 3 && semicolonCount < 3)
                    ThrowParseException(filename, 1, "Failed to determine delimiter");

                // Equal counts, such as three of each, choose ';'.
                return commaCount > semicolonCount ? ',' : ';';
            }
        }
        
        /// <summary>
        /// Always throws, so callers never continue past it.
        /// </summary>
        private static void ThrowParseException(string filename, uint lineNumber, string message, System.Exception innerException = null)
        {
            var location = new FileLocation(filename, lineNumber);
            throw new ParseException(location, message, innerException);
        }
    }
}
