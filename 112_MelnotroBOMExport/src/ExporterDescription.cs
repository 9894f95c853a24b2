namespace Melnotro.BOM.Export
{
    /// <summary>
    /// Well-known exporter names building BOM strings.
    /// </summary>
    public static class ExporterDescription
    {
        /// <summary>
        /// Excel exporter
        /// </summary>
        public const string Excel = "Generic XLS";
    }
}
