namespace Melnotro.BOM.Export
{
    using System.Text;

    /// <summary>
    /// Configuration that will be passed to export manager to instruct it
    /// on what and how to export.
    /// </summary>
    public interface IBomExportConfiguration
    {
        /// <summary>
        /// File name without extension where result(s) should be exported.
        /// </summary>
        string OutputFile { get; set; }

        /// <summary>
        /// Template filepath that allows customize exported result.
        /// </summary>
        string TemplateFilePath { get; set; }

        /// <summary>
        /// Parameters that should be exported.
        /// </summary>
        IParameterList Parameters { get; }

        /// <summary>
        /// Page options for printing XLS based exporters.
        /// </summary>
        IBomPageOptions PageOptions { get; }

        /// <summary>
        /// Should we build with template. Otherwise ignore default XLS output.
        /// </summary>
        bool ApplyPageOptionsForTemplatedOutput { get; set; }

        /// <summary>
        /// Encoding for exporter to use.
        /// </summary>
        Encoding Encoding { get; set; }
    }
}
