namespace Melnotro.BOM.Export
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Manager interface to export BOM.
    /// </summary>
    public interface IBomExportManager
    {
        /// <summary>
        /// Access to available exporters.
        /// </summary>
        IEnumerable<IBomExporter> Exporters { get; }

        /// <summary>
        /// Gets an instance of exporter that corresponds to provided exporter name.
        /// </summary>
        /// <param name="exporterName">Name of exporter to get.</param>
        IBomExporter GetExporterByName(string exporterName);

        /// <summary>
        /// Exports BOM synchronously using corresponding exporter defined by <paramref name="exporterName"/>.
        /// </summary>
        /// <param name="exporterName">Exporter that should be used to export BOM.</param>
        /// <param name="manager"><see cref="IBomManager"/> instance that manages BOM source.</param>
        /// <param name="configuration">Configuration that defines what exactly should be exported.</param>
        /// <param name="progress">Callback instance to update progress info.</param>
        /// <returns>Paths to BOMs.</returns>
        string[] Export(string exporterName, IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress = null);

        /// <summary>
        /// Exports BOM asynchronously using corresponding exporter defined by <paramref name="exporterName"/>.
        /// </summary>
        /// <param name="exporterName">Exporter that should be used to export BOM.</param>
        /// <param name="manager"><see cref="IBomManager"/> instance that manages BOM source.</param>
        /// <param name="configuration">Configuration that defines what exactly should be exported.</param>
        /// <param name="progress">Callback instance to update progress info.</param>
        /// <returns>Paths to BOMs.</returns>
        Task<string[]> ExportAsync(string exporterName, IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress = null);

        /// <summary>
        /// Creates default export configuration.
        /// </summary>
        IBomExportConfiguration CreateExportConfiguration();

        /// <summary>
        /// Creates default export configuration for a specified file.
        /// </summary>
        /// <param name="outputFile">Output file full path with extension only, e.g. "D:\Project\Melnotro_1.csv"</param>
        IBomExportConfiguration CreateExportConfiguration(string outputFile);
    }
}
