/*
 * Keeps a case-insensitive registry of BOM exporters keyed by name, filled once in the
 * constructor, and dispatches export requests to them. Export and ExportAsync first bring the BOM
 * manager up to date. They then look up the named exporter, hand it the manager, configuration and
 * progress callback, and return the file paths the exporter reports. GetExporterByName returns
 * null for an unknown name, while the export methods throw a BomException instead. The class also
 * creates new export configurations for callers.
 */
namespace Melnotro.BOM.Export
{
  using System;
  using System.Collections.Generic;
  using System.Threading.Tasks;

  using Melnotro.BOM.Export.Excel;
  using Melnotro.BOM.Export.Exporters;
  using Melnotro.BOM.Export.PDF;
  using Melnotro.BOM.Export.SimpleBOM;
  using Melnotro.BOM.Export.SystemBOM;
  using Excel.Automation;
  using Excel.Spire;

  public sealed class BomExportManager : IBomExportManager
  {
    /// <summary>
    /// OrdinalIgnoreCase means a lookup of "csv" finds the exporter registered as "CSV".
    /// </summary>
    private readonly Dictionary<string, IBomExporter> exporters = new Dictionary<string, IBomExporter>(StringComparer.OrdinalIgnoreCase);

    public BomExportManager()
    {
      RegisterExporters();
    }

    public IEnumerable<IBomExporter> Exporters => exporters.Values;

    public IBomExporter GetExporterByName(string exporterName)
    {
      IBomExporter exporter;

      // TryGetValue leaves exporter null when the name is absent, and a null name makes the
      // dictionary throw ArgumentNullException.
      exporters.TryGetValue(exporterName, out exporter);

      return exporter;
    }

    public string[] Export(string exporterName, IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress)
    {
      // The update runs before the lookup, so it still happens when the exporter name turns out to
      // be unknown.
      manager.UpdateIfRequired();

      return GetExporter(exporterName).Export(manager, configuration, progress);
    }

    public async Task<string[]> ExportAsync(string exporterName, IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress)
    {
      manager.UpdateIfRequired();

      return await GetExporter(exporterName).ExportAsync(manager, configuration, progress).ConfigureAwait(false);
    }

    public IBomExportConfiguration CreateExportConfiguration()
    {
      return new BomExportConfiguration();
    }

    public IBomExportConfiguration CreateExportConfiguration(string outputFile)
    {
      return new BomExportConfiguration { OutputFile = outputFile };
    }

    private void RegisterExporters()
    {
      // SimpleBOM, SimpleCSV and SystemBOM are flagged as system exporters, and the other calls
      // here that pass the flag pass false.
      RegisterExporter<SimpleBomExporterImpl>("SimpleBOM", "SimpleBOM (BOM File)", ".bom", () => new SimpleBomExporterImpl(), true);
      RegisterExporter<SimpleCsvExporterImpl>("SimpleCSV", "SimpleBOM (CSV File)", ".csv", () => new SimpleCsvExporterImpl(), true);
      RegisterExporter<SystemBomExporterImpl>("SystemBOM", "SystemBOM", ".xml", () => new SystemBomExporterImpl(), true);
      RegisterExporter<CsvExporterImpl>("CSV", "CSV (Comma Delimited)", ".csv", () => new CsvExporterImpl(), false);
      RegisterExporter<TxtExporterImpl>("TXT", "Tab Delimited Text", ".txt", () => new TxtExporterImpl(), false);
      RegisterExporter(new ExcelExporter("ExcelAutomation", "MS-Excel", () => new ExcelAutomationExporterImpl()));
      RegisterExporter(new ExcelExporter("Excel", "Generic XLS", () => new ExcelSpireExporterImpl()));
      RegisterExporter<PdfExporterImpl>("PDF", "Portable Document Format", ".pdf", () => new PdfExporterImpl(), false);
      // HTML lists two extensions, and BomExporter's default GetOutputFileExtension takes the
      // first one, ".html".
      RegisterExporter<HtmlExporterImpl>("HTML", "Web Page", new[] { ".html", ".htm" }, () => new HtmlExporterImpl(), false);
      RegisterExporter(new XmlExporter("XML", "XML Spreadsheet"));
    }

    private void RegisterExporter<TImplementation>(string name, string description, string outputFileExtension, Func<TImplementation> implementationFactory, bool isSystem = false) where TImplementation : BomExporterImpl
    {
      // Wraps the single extension in an array so both overloads build the exporter the same way.
      RegisterExporter(name, description, new[] { outputFileExtension }, implementationFactory, isSystem);
    }

    private void RegisterExporter<TImplementation>(string name, string description, IEnumerable<string> outputFileExtensions, Func<TImplementation> implementationFactory, bool isSystem = false) where TImplementation : BomExporterImpl
    {
      RegisterExporter(new BomExporter<TImplementation>(name, description, outputFileExtensions, isSystem, implementationFactory));
    }

    private void RegisterExporter(IBomExporter exporter)
    {
      // Because this uses indexer assignment, a later registration with the same name, in any
      // letter case, replaces the earlier one instead of throwing.
      exporters[exporter.Name] = exporter;
    }

    private IBomExporter GetExporter(string exporterName)
    {
      IBomExporter exporter;
      if (!exporters.TryGetValue(exporterName, out exporter)) throw new BomException($"Exporter '{exporterName}' not found.");

      return exporter;
    }
  }
}
