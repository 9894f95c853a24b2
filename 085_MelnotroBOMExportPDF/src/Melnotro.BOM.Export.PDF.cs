/*
 * Builds a PDF by filling a Spire spreadsheet adapter through the shared Excel export routine,
 * then converting that workbook to the configured output file, whose path is returned.
 */
using System.Threading.Tasks;

using Melnotro.BOM.Export.Contracts;
using Melnotro.BOM.Export.Excel;
using Melnotro.BOM.Export.Excel.Contracts.Spreadsheets;
using Melnotro.BOM.Export.Excel.Spire;

namespace Melnotro.BOM.Export.PDF
{
    public class PdfExporterImpl : BomExporterImpl
    {
        public override string[] Export()
        {
            using (var xl = new SpireExcelAdapter())
            {
                // The workbook must be filled before conversion, and both steps stay inside the
                // using block so the adapter is disposed only afterwards.
                ExcelExporterImplBase.Export(xl, Configuration, Manager, Progress);
                xl.ExportToPdf(Configuration.OutputFile, true);
            }

            return new[] { Configuration.OutputFile };
        }

        public override Task<string[]> ExportAsync()
        {
            // Export runs synchronously on the calling thread, and the returned task is already
            // completed.
            return Task.FromResult(Export());
        }

        public override bool SupportsTemplate { get { return true; } }
    }
}
