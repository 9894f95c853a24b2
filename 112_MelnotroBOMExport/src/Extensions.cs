namespace Melnotro.BOM.Export
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Melnotro.BOM.Common;

    /// <summary>
    /// Extension methods for Export
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Each report mode maps to one exporter name; a mode missing here makes ToExporterName
        /// throw.
        /// </summary>
        private static readonly Dictionary<BomReportMode, string> ReportModeToExporterName = new Dictionary<BomReportMode, string>
        {
            {BomReportMode.Csv, ExporterName.Csv },
            {BomReportMode.Txt, ExporterName.Txt },
            {BomReportMode.Excel, ExporterName.Excel },
            {BomReportMode.Html, ExporterName.Html },
            {BomReportMode.Xml, ExporterName.Xml },
            {BomReportMode.ExcelAutomation, ExporterName.ExcelAutomation },
            {BomReportMode.Pdf, ExporterName.Pdf },
        };

        /// <summary>
        /// Convert <see cref="BomReportMode"/> to <see cref="BomExporter"/> name.
        /// </summary>
        /// <param name="reportMode">Report mode to convert to exporter name.</param>
        /// <returns>Exporter name.</returns>
        public static string ToExporterName(this BomReportMode reportMode)
        {
            string exporterName;
            // An unmapped mode, such as a value added to BomReportMode without an entry above,
            // raises BomException instead of returning null.
            if (!ReportModeToExporterName.TryGetValue(reportMode, out exporterName))
            {
                throw new BomException(string.Format("Unknown report mode: {0}.", reportMode));
            }

            return exporterName;
        }

        /// <summary>
        /// Get combined exporter display name.
        /// </summary>
        /// <remarks>
        /// Since VBA enums are limited by 256 values, this is the way to get easy to use value
        /// in forms (such as build/template dialogs) where we need "friendly" exporter name
        /// with file extension appended in a brackets.
        /// </remarks>
        /// <param name="exporter">Exporter</param>
        /// <returns>Exporter name with appended <see cref="IBomExporter.OutputFileExtensions"/>.</returns>
        public static string DisplayName(this IBomExporter exporter)
        {
            // For example, description "CSV File" with extensions ".csv" and ".txt" gives "CSV
            // File (*.csv, *.txt)".
            return exporter.Description + " (" + string.Join(", ", exporter.OutputFileExtensions.Select(ext => "*" + ext)) + ")";
        }

        /// <summary>
        /// Get combined list of output file extensions with "*" wildcard added to each of it.
        /// </summary>
        /// <remarks>
        /// Can be used to display file masks in UI.
        /// </remarks>
        /// <param name="exporter">Exporter</param>
        /// <returns>Combined list of output file extensions with "*" wildcard added to each of it.</returns>
        public static string FileMask(this IBomExporter exporter)
        {
            // Uses ";" without spaces, so ".csv" and ".txt" give "*.csv;*.txt"; no extensions give
            // an empty string.
            return string.Join(";", exporter.OutputFileExtensions.Select(ext => "*" + ext));
        }
    }
}
