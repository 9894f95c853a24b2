/*
 * XML exporter that declares its output as a pair of files, the data document and its stylesheet,
 * both named from the configured output file.
 */
namespace Melnotro.BOM.Export.Exporters
{
    using System.Collections.Generic;
    using System.IO;

    internal sealed class XmlExporter : BomExporter<XmlExporterImpl>
    {
        public XmlExporter(string name, string description)
            : base(name, description, new[] { ".xml" }, false, () => new XmlExporterImpl())
        {
        }

        public override IEnumerable<string> GetOutputFileNames(IBomExportConfiguration configuration)
        {
            return new[]
            {
                GetOutputFileName(configuration, ".xml"),
                GetOutputFileName(configuration, ".xsl")
            };
        }

        private static string GetOutputFileName(IBomExportConfiguration configuration, string extension)
        {
            // Only the extension changes, e.g. out/bom.txt gives out/bom.xml and out/bom.xsl.
            return Path.ChangeExtension(configuration.OutputFile, extension);
        }
    }
}
