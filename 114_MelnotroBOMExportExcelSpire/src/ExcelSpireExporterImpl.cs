/*
 * Supplies the base exporter with a Spire-backed spreadsheet adapter and reports that workbook
 * templates are supported.
 */
namespace Melnotro.BOM.Export.Excel.Spire
{
    using Contracts.Spreadsheets;

    public class ExcelSpireExporterImpl : ExcelExporterImplBase
	{
		protected override IExcel GetExcel() => new SpireExcelAdapter();

		public override bool SupportsTemplate => true;
	}
}
