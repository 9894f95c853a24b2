/*
 * Reads a Seica NOD netlist and lazily yields one Record per data line, after checking that the
 * first non-blank line is the expected column header. Each line is split into fields by SplitLine.
 * Fields 0 to 2 are kept as text. Fields 3, 4, 6, 8 and 9 are converted by the static Parse
 * helpers, and field 10, when present, becomes the usable probe count. Fields 5 and 7 are not
 * read. Any field that fails conversion throws and ends the enumeration at that line.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Seica;

/// <summary>
///     Parser for NOD ASCII netlist files.
/// </summary>
public class NodParser : SeicaParserBase
{
    /// <summary>
    ///     Creates a new <see cref="NodParser" /> instance.
    /// </summary>
    /// <param name="ioContext">Jig I/O context</param>
    /// <param name="filename">Name of the NOD file</param>
    public NodParser(IIoContext ioContext, string filename)
    {
        m_ioContext = ioContext;
        m_filename = filename;
    }

    /// <summary>
    ///     Parses a NOD file and streams the contained records.
    /// </summary>
    /// <returns>Netlist records</returns>
    public IEnumerable<Record> Parse()
    {
        // Because Parse is an iterator, the file is opened only when enumeration starts. The using
        // declaration closes it when the loop ends or when a caller stops enumerating early.
        using var input = new LineStreamReader(m_ioContext, m_filename, System.Text.Encoding.ASCII);
        input.SkipBlankLines = true;
        string? line = input.ReadLine();
        // An empty file is an error rather than an empty netlist.
        if (line == null) throw new LineParseException(input, "Unexpected end of file.");

        // The match is anchored only at the start, so COMP., COMPONENT, PAD and PADSIZE are all
        // accepted, and any text after CHANNEL is ignored.
        if (!Regex.IsMatch(line, @"^\*\s*SIGNAL\s+COMP(\.|ONENT)\s+PIN\s+X\s+Y\s+PAD(SIZE)?\s+POS\s+TECN\s+TEST\s+CHANNEL"))
            throw new LineParseException(input, "Invalid header.");

        while ((line = input.ReadLine()) != null)
        {
            string[] fieldValues = SplitLine(line).ToArray();
            // Ten fields is the minimum because the channel is read from index 9.
            if (fieldValues.Length < 10) throw new NetListImportException(input);

            // Field 10 is optional, and any fields after it are ignored.
            yield return new Record(fieldValues[0], fieldValues[1], fieldValues[2], 
                ParseCoordinate(input, fieldValues[3]), ParseCoordinate(input, fieldValues[4]), 
                ParseSide(input, fieldValues[6]), ParseTestability(input, fieldValues[8]),
                ParseChannel(input, fieldValues[9]),
                fieldValues.Length > 10 ? ParseUsableProbes(input, fieldValues[10]) : null);
        }
    }

    private static float ParseCoordinate(LineStreamReader input, string stringValue)
    {
        // Under the invariant culture, values such as "-12.5" and " 3 " parse. "1,5", "1e3" and
        // thousands separators are rejected.
        if (float.TryParse(stringValue, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out float coordinate))
            return coordinate;
        throw new NetListImportException(input, $"Invalid coordinate value: {stringValue}.");
    }

    private static NetClasses.Side ParseSide(LineStreamReader input, string side)
    {
        // The codes are case-sensitive single letters, so "t" or "Top" throws.
        return side switch
        {
            "T" => NetClasses.Side.Top,
            "B" => NetClasses.Side.Bottom,
            "O" => NetClasses.Side.Both,
            _ => throw new NetListImportException(input, $"Invalid side positioning value: '{side}'.")
        };
    }

    private static NetClasses.Testability ParseTestability(LineStreamReader input, string testability)
    {
        // The codes are case-sensitive, so "y" throws.
        return testability switch
        {
            "Y" => NetClasses.Testability.Yes,
            "N" => NetClasses.Testability.No,
            "F" => NetClasses.Testability.Force,
            "T" => NetClasses.Testability.NetTerminalLead,
            "A" => NetClasses.Testability.AlternativeChannel,
            _ => throw new NetListImportException(input, $"Invalid testability value: '{testability}'.")
        };
    }

    private static int? ParseChannel(LineStreamReader input, string channel)
    {
        // "0" gives null and "12" gives 12. Negative numbers are returned unchanged.
        if (!int.TryParse(channel, out int channelNumber)) throw new NetListImportException(input, $"Invalid channel number: '{channel}'.");
        // 0 reserved for no channel, use null instead
        return channelNumber == 0 ? null : channelNumber;
    }

    private static int? ParseUsableProbes(LineStreamReader input, string probes)
    {
        if (!int.TryParse(probes, out int probesNumber)) {
            throw new NetListImportException(input, $"Invalid channel number: '{probes}'.");
        }

        // Values 1 to 255 are returned as they are. For example, "300" or "-1" reach the throw
        // below.
        if (probesNumber is > 0 and <= byte.MaxValue) {
            return probesNumber;
        }

        if (probesNumber == 0) {
            return null;
        }
        throw new NetListImportException(input, $"Invalid probes number: '{probes}'.");
    }

    /// <summary>
    ///     Netlist record from a Seica NOD file.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    public record Record(
        string Net,
        string Component,
        string Pin,
        float X,
        float Y,
        NetClasses.Side Side,
        NetClasses.Testability Testability,
        int? Channel,
        int? UsableProbes = null);

    /// <summary>
    /// These are kept from the constructor so that each call to Parse reopens and rereads the file.
    /// </summary>
    private readonly IIoContext m_ioContext;
    private readonly string m_filename;
}
