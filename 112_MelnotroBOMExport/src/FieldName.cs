namespace Melnotro.BOM.Export
{
    /// <summary>
    /// Constants which define well-known names of Xls report fields.
    /// </summary>
    /// <example>
    /// Fields are used to customize reports with extra information:
    /// <para>&amp;&lt;ProjectFileName&gt;.PrjPcb active report on D:/Melnotro/BOM_Project_1.PrjPcb</para>
    /// is transformed to
    /// <para>BOM_Project_1.PrjPcb - active report on D:/Melnotro/BOM_Project_1.PrjPcb</para>
    /// Please refer to Melnotro 365 BOM Documentation in Melnotro101 for an examples of using various fields in reports customization.
    /// </example>
    public static class FieldName
    {
        /// <summary>
        /// Currency code.
        /// </summary>
        public const string Currency = "Currency";
        /// <summary>
        /// Number of BOMs to print / assemble.
        /// </summary>
        public const string ProductionQuantity = "ProductionQuantity";
        /// <summary>
        /// Full project name.
        /// </summary>
        public const string ProjectFileName = "ProjectFileName";
        /// <summary>
        /// Full project directory and name.
        /// </summary>
        public const string ProjectFullPath = "ProjectFullPath";
        /// <summary>
        /// Project variant name.
        /// </summary>
        public const string VariantName = "VariantName";
        /// <summary>
        /// Source design document name. Only for full BOMs.
        /// </summary>
        public const string DataSourceFileName = "DataSourceFileName";
        /// <summary>
        /// Source design document full path. Only for full BOMs.
        /// </summary>
        public const string DataSourceFullPath = "DataSourceFullPath";
        /// <summary>
        /// Configuration name.
        /// </summary>
        public const string Title = "Title";
        /// <summary>
        /// Total BOM design item quantity.
        /// </summary>
        public const string TotalQuantity = "TotalQuantity";
        /// <summary>
        /// BOM report generation time.
        /// </summary>
        public const string ReportTime = "ReportTime";
        /// <summary>
        /// BOM report generation date.
        /// </summary>
        public const string ReportDate = "ReportDate";
        /// <summary>
        /// BOM report generation date and time.
        /// </summary>
        public const string ReportDateTime = "ReportDateTime";
        /// <summary>
        /// Name of the BOM output file.
        /// </summary>
        public const string OutputName = "OutputName";
        /// <summary>
        /// Type of the BOM output.
        /// </summary>
        public const string OutputType = "OutputType";
        /// <summary>
        /// Name of the BOM generator object that creates document.
        /// </summary>
        public const string GeneratorName = "GeneratorName";
        /// <summary>
        /// Description of the BOM generator object that creates document.
        /// </summary>
        public const string GeneratorDescription = "GeneratorDescription";
        /// <summary>
        /// Original PCB document for full BOMs.
        /// </summary>
        public const string PcbDataSourceFileName = "PCBDataSourceFileName";
        /// <summary>
        /// Original PCB document with full path for full BOMs.
        /// </summary>
        public const string PcbDataSourceFullPath = "PCBDataSourceFullPath";
        /// <summary>
        /// Total actual price.
        /// </summary>
        public const string TotalActualPrice = "TotalActualPrice";
        /// <summary>
        /// Total target price.
        /// </summary>
        public const string TotalTargetPrice = "TotalTargetPrice";
        /// <summary>
        /// VCS Revision number
        /// </summary>
        public const string VcsRevNumber = "VersionControl_RevNumber";
        /// <summary>
        /// VCS Project Revision number.
        /// </summary>
        public const string VcsProjectRevNumber = "VersionControl_ProjFolderRevNumber";
        /// <summary>
        /// PCB Configuration Name.
        /// </summary>
        public const string PcbConfigurationName = "PCBConfigurationName";
    }
}
