/*
 * Excel exporter that accepts .xls, .xlsx and .xlsm outputs and picks the output extension from
 * the template's extension.
 */
namespace Melnotro.BOM.Export.Exporters
{
    using System;
    using System.IO;
    using Excel;

    internal sealed class ExcelExporter : BomExporter<ExcelExporterImplBase>
    {
        public ExcelExporter(string name, string description, Func<ExcelExporterImplBase> implementationFactory)
            : base(name, description, new[] { ".xls", ".xlsx", ".xlsm" }, false, implementationFactory)
        {
        }

        public override string GetOutputFileExtension(IBomExportConfiguration configuration)
        {
            return GetExcelFileExtension(configuration.TemplateFilePath);
        }

        private static string GetExcelFileExtension(string templateFileName)
        {
            // Matching ignores case, so Template.XLTM maps to .xlsm; template and macro variants
            // map to their workbook form.
            switch (Path.GetExtension(templateFileName)?.ToLower())
            {
                case ".xltx":
                case ".xlsx":
                    return ".xlsx";
                case ".xltm":
                case ".xlsm":
                    return ".xlsm";
                case ".xlt":
                case ".xls":
                    return ".xls";
            }

            // Null, missing or unrecognized template extensions, such as .csv, default to .xlsx.
            return ".xlsx";
        }
    }
}
