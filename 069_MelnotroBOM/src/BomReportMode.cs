namespace Melnotro.BOM
{
    /// <summary>
    /// Stored as a byte with CSV as 0, which is what an unset value reads as. Appending new members
    /// keeps the existing numeric values stable.
    /// </summary>
    public enum BomReportMode : byte
    {
        /// <summary>
        /// Comma Separated Values format.
        /// </summary>
        CSV = 0,

        /// <summary>
        /// TAB Delimited values format.
        /// </summary>
        TabText,

        /// <summary>
        /// Build a new Excel workbook with the BOM table results.
        /// </summary>
        Excel,

        /// <summary>
        /// Publish to the HTML file format.
        /// </summary>
        HTML,

        /// <summary>
        /// Publish to the XML file format.
        /// </summary>
        XML,

        /// <summary>
        /// Using Excel automation. Applies to Output Job BOM reports only!
        /// </summary>
        ExcelAutomation,

        /// <summary>
        /// Publish to the PDF file format.
        /// </summary>
        PDF,

        // Names used by the exporters and the Active BOM document options.
        Csv = CSV,
        Txt = TabText,
        Html = HTML,
        Xml = XML,
        Pdf = PDF,
        Default = CSV,
        Project = 7,
        ExcelApplicationFiles = 8
    }
}
