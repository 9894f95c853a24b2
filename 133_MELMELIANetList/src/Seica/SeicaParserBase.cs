using System.Collections.Generic;

namespace MELMELIA.NetList.Seica;

/// <summary>
///     For internal use.
/// </summary>
public class SeicaParserBase
{
    /// <summary>
    ///     Splits a line into space-delimited fields. Quotes allow fields to include whitespace.
    /// </summary>
    /// <param name="line">Line to split</param>
    /// <returns>List of fields</returns>
    protected static IEnumerable<string> SplitLine(string line)
    {
        int index = 0;

        while (true)
        {
            // Runs of whitespace between fields count as one separator, so blank fields are never
            // produced.
            for (; index < line.Length && char.IsWhiteSpace(line[index]); index++) {
            }

            if (index == line.Length) yield break;

            if (line[index] == '"')
            {
                // Quoted text has no escape; the next quote always ends the field, and a quoted
                // field may be empty.
                int valueStart = index + 1;
                int valueEnd = line.IndexOf('"', valueStart);

                // An unclosed quote takes the rest of the line as the last field instead of
                // failing.
                if (valueEnd < 0)
                {
                    yield return line[valueStart..];
                    yield break;
                }
                yield return line[valueStart..valueEnd];

                // Scanning resumes straight after the closing quote, so text touching it, as in
                // "a"b, becomes a separate field.
                index = valueEnd + 1;
                continue;
            }
            int start = index;
            for (; index < line.Length && !char.IsWhiteSpace(line[index]); index++) {
            }
            yield return line[start..index];
        }
    }
}
