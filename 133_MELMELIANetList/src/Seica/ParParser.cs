/*
 * Reads a Seica PAR bill-of-materials file and lazily yields one ComponentBomRecord per data line,
 * after validating the header. The record is keyed by the component reference in field 0. Its
 * description is the device name, and its value is the value field joined to the unit field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Seica;

/// <summary>
///     Parser for Seica PAR files.
/// </summary>
internal class ParParser : SeicaParserBase
{
    public ParParser(IIoContext ioContext, string filename)
    {
        m_ioContext = ioContext;
        m_filename = filename;
    }

    public IEnumerable<ComponentBomRecord> Parse()
    {
        using var input = new LineStreamReader(m_ioContext, m_filename, System.Text.Encoding.ASCII);
        input.SkipBlankLines = true;
        string? line = input.ReadLine();
        if (line == null) throw new LineParseException(input, "Unexpected end of file.");

        // The \b after UNIT rejects a header word such as UNITS, and any later columns are
        // allowed.
        if (!Regex.IsMatch(line, @"^\*\s*COMP(\.|ONENT)\s+DEVICE\s+VALUE\s+UNIT\b"))
            throw new LineParseException(input, "Invalid header.");

        while ((line = input.ReadLine()) != null)
        {
            string[]? fieldValues = SplitLine(line).ToArray();
            string? componentRef, deviceName, value, unit;
            // A line with fewer than four fields throws, and fields after the fourth are ignored.
            if (fieldValues?.Length < 4 || (componentRef = fieldValues[0]) == null || (deviceName = fieldValues[1]) == null ||
                (value = fieldValues[2]) == null || (unit = fieldValues[3]) == null)
                throw new NetListImportException(input);

            var data = new ComponentBomData.Builder {
                { BomField.Description, deviceName },
                { BomField.Value, value + unit }
            };
            yield return new ComponentBomRecord(componentRef, data.Build());
        }
    }

    private readonly IIoContext m_ioContext;
    private readonly string m_filename;
}
