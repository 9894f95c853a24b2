/*
 * Parses tab-separated text into rows of cells. Lines are split on CRLF only, one trailing empty
 * line is dropped, and rows can have different lengths. Example: "a\tb\r\nc\r\n" gives [[a, b],
 * [c]].
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class TextTable
    {
        public TextTable(string text)
        {
            var rows = new List<string[]>();
            var lines = text.Split(new[] { "\r\n" }, System.StringSplitOptions.None).ToList();
            if (lines.Count > 0 && string.IsNullOrEmpty(lines[lines.Count - 1])) lines.RemoveAt(lines.Count - 1);
            foreach (var line in lines)
            {
                var cells = line.Split('\t');
                rows.Add(cells);
            }
            Cells = rows.ToArray();
        }

        public string[][] Cells { get; }
    }
}
