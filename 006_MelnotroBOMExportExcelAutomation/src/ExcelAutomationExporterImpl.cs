namespace Melnotro.BOM.Export.Excel.Automation
{
    using Contracts.Spreadsheets;

    /// <summary>
    /// Spreadsheet exporter that drives an installed Microsoft Excel; templates are supported.
    /// </summary>
    public class ExcelAutomationExporterImpl : ExcelExporterImplBase
    {
        protected override IExcel GetExcel() => new ExcelAutomationAdapter();

        public override bool SupportsTemplate => true;

        /// <summary>
        /// Available only where a supported Microsoft Excel is installed.
        /// </summary>
        public override bool IsExportAvailable(out string unavailabilityReason)
        {
            return ExcelAutomationAdapter.IsAvailable(out unavailabilityReason);
        }
    }
}
