using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.BOM.ViolationsReport
{
    /// <summary>
    /// Writes the violations of a BOM's checks as a web page: one table row per issue with its
    /// level, check, description and the designators of the line, the worst issues first.
    /// </summary>
    internal sealed class BomViolationsReportGenerator
    {
        private readonly IBomManager manager;

        public BomViolationsReportGenerator(IBomManager manager)
        {
            this.manager = manager;
        }

        public void GenerateReport(string fileName)
        {
            var issues = manager.GetIssues().All
                .Where(i => i.Level != IssueLevel.Info && i.Level != IssueLevel.Debug)
                .OrderByDescending(i => i.Level)
                .ThenBy(i => i.Description)
                .ToList();

            var html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html><head><meta charset=\"utf-8\"><title>BOM Violations</title></head><body>");
            html.AppendLine("<h1>BOM Violations - " + Encode(Path.GetFileName(manager.DocumentFileName)) + "</h1>");
            html.AppendLine("<p>" + issues.Count + " violation(s)</p>");
            html.AppendLine("<table border=\"1\"><tr><th>Level</th><th>Check</th><th>Description</th><th>Designators</th></tr>");
            foreach (var issue in issues)
            {
                var designators = issue.Component == null ? string.Empty
                    : string.Join(", ", issue.Component.AsFlatten().Select(c => c.Parameters.StrValue["Designator"]).Where(d => !string.IsNullOrWhiteSpace(d)).Distinct());
                html.AppendLine("<tr><td>" + issue.Level.ToEnumString(true) + "</td><td>" + Encode(issue.Check?.DisplayName) + "</td><td>" +
                                Encode(issue.Description) + "</td><td>" + Encode(designators) + "</td></tr>");
            }
            html.AppendLine("</table></body></html>");

            using (var stream = FileUtils.CreateWithDirectories(fileName))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.Write(html.ToString());
            }
        }

        private static string Encode(string text) => WebUtility.HtmlEncode(text ?? string.Empty);
    }
}
