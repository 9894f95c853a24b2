namespace Melnotro.BOM.Export
{
    /// <summary>
    /// Well-known exporter names building BOM strings.
    /// </summary>
    public static class ExporterName
    {
        #region System exporters

        /// <summary>
        /// SimpleBOM Job exporter.
        /// </summary>
        public const string SimpleBom = "SimpleBOM";
        /// <summary>
        /// SimpleCSV Job exporter.
        /// </summary>
        public const string SimpleCsv = "SimpleCSV";
        /// <summary>
        /// SystemBOM Job exporter.
        /// </summary>
        public const string SystemBom = "SystemBOM";
        #endregion

        #region User exporters
        /// <summary>
        /// Csv exporter
        /// </summary>
        public const string Csv = "CSV";
        /// <summary>
        /// txt exporter
        /// </summary>
        public const string Txt = "TXT";
        /// <summary>
        /// Excel exporter
        /// </summary>
        public const string Excel = "Excel";
        /// <summary>
        /// ExcelAutomation exporter
        /// </summary>
        public const string ExcelAutomation = "ExcelAutomation";
        /// <summary>
        /// Html exporter
        /// </summary>
        public const string Html = "HTML";
        /// <summary>
        /// Xml exporter
        /// </summary>
        public const string Xml = "XML";
        /// <summary>
        /// Pdf exporter
        /// </summary>
        public const string Pdf = "PDF";
        #endregion
    }
}
