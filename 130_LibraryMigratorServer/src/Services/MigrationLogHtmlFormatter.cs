/*
 * Formats the migration log as a standalone HTML page. The preamble opens the document and adds
 * styles and a six-column table header, each FormatLine call gives one table row, and the
 * postamble closes the table and the document. Callers must write the parts in that order to get
 * valid markup.
 */
using LibraryMigrator.Engine.Report;
using LibraryMigrator.Server.Services.Interfaces;
using System;
using System.Net;

namespace LibraryMigrator.Server.Services
{
    internal class MigrationLogHtmlFormatter : IMigrationLogFormatter
    {
        #region Public methods

        public string FormatLine(ReportData data)
        {
            string line = $"<tr><td>{Encode(data.Id)}</td><td>{Encode(data.Time)}</td><td>{Encode(data.Event)}</td><td>{Encode(data.SourceEntity)}</td>" +
                $"<td>{Encode(data.TargetEntity)}</td><td>{Encode(data.Details)}</td></tr>";
            return line;
        }

        /// <summary>
        /// Converts any value to text, with null becoming an empty string, and HTML-encodes it so
        /// that characters such as &lt; or &amp; in the details cannot break the table.
        /// </summary>
        private static string Encode(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        public string AddPreamble()
        {
            // Doubled braces become single literal braces in an interpolated string, which the CSS
            // rules need. The header columns follow the same order as the cells in FormatLine.
            var preamble = $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"/><style>body {{font-family: Segoe UI;}}" +
                $"table {{width: 100%;}}th {{text-align: left; padding: 0.3em;}}td {{vertical-align: top; padding: 0em 0.3em;}}" +
                $"</style></head><body>" +
                $"<table><tr><th>Id</th><th>Time</th><th>Event</th><th>Source Entity</th><th>Target Entity</th>" +
                $"<th>Details</th></tr>";
            return preamble;
        }

        public string AddPostamble()
        {
            string postamble = $"</table></body></html>";
            return postamble;
        }
        #endregion Public methods
    }
}
