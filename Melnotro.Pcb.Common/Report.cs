using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using RT_ClientServerInterface;

namespace Melnotro.Pcb.Common.Helpers
{
    /// <summary>Writes the rows of a panel list as an HTML report and opens it in the host.</summary>
    public static class ReportOutputTransformation
    {
        /// <summary>
        /// Columns are the row type's properties marked with ReportColumn. The report goes to the
        /// output folder (the temporary folder when empty) as "reportName.html".
        /// </summary>
        public static string CreateReportFromItems(IList items, IClient client, string documentName, string outputFolder, string reportName, Func<IList, string> getTitle)
        {
            var rowType = items.Cast<object>().FirstOrDefault()?.GetType();
            var columns = rowType == null ? new PropertyInfo[0] : rowType.GetProperties()
                .Where(p => p.GetCustomAttribute<ReportColumnAttribute>() != null).ToArray();

            var html = new StringBuilder();
            html.Append("<html><head><title>").Append(Encode(reportName)).Append("</title></head><body>");
            html.Append("<h1>").Append(Encode(reportName)).Append("</h1>");
            html.Append("<p>").Append(Encode(documentName)).Append("</p>");
            if (getTitle != null)
                html.Append("<h2>").Append(Encode(getTitle(items))).Append("</h2>");
            html.Append("<table border=\"1\"><tr>");
            foreach (var column in columns)
            {
                var attribute = column.GetCustomAttribute<ReportColumnAttribute>();
                html.Append("<th width=\"").Append(attribute.Width).Append("\">").Append(Encode(attribute.Header)).Append("</th>");
            }
            html.Append("</tr>");
            foreach (var item in items)
            {
                html.Append("<tr>");
                foreach (var column in columns)
                    html.Append("<td>").Append(Encode(Convert.ToString(column.GetValue(item)))).Append("</td>");
                html.Append("</tr>");
            }
            html.Append("</table></body></html>");

            var folder = string.IsNullOrEmpty(outputFolder) ? Path.GetTempPath() : outputFolder;
            var fileName = Path.Combine(folder, reportName + ".html");
            File.WriteAllText(fileName, html.ToString(), Encoding.UTF8);
            client?.OpenDocument(client.GetDocumentKindFromDocumentPath(fileName), fileName);
            return fileName;
        }

        private static string Encode(string text) => WebUtility.HtmlEncode(text ?? string.Empty);
    }
}
