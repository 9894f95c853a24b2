/*
 * Exports the grid as an XSL stylesheet followed by an XML data file that references it, both
 * beside the configured output file, and returns their paths.
 */
namespace Melnotro.BOM.Export.Exporters
{
    using System.IO;
    using System.Threading.Tasks;

    internal class XmlExporterImpl : BomExporterImpl
    {
        public override string[] Export()
        {
            // One grid feeds both writers, so the stylesheet's per-column cells match the data's
            // row attributes.
            var grid = new BomGrid(Manager);

            // Create XSL stylesheet
            var xslFilePath = Path.ChangeExtension(Configuration.OutputFile, ".xsl");
            using (var stream = FileUtils.CreateWithDirectories(xslFilePath))
            using (var writer = new XslGridWriter(stream, grid))
            {
                writer.WriteDocument();
            }

            // Create XML data file
            using (var stream = FileUtils.CreateWithDirectories(Configuration.OutputFile))
            using (var writer = new XmlGridWriter(stream, grid, xslFilePath))
            {
                writer.WriteDocument();
            }

            // Return names of both files being created
            return new[] { Configuration.OutputFile, xslFilePath };
        }

        public override Task<string[]> ExportAsync()
        {
            // Runs the synchronous export inside a task started by the default task factory.
            return Task<string[]>.Factory.StartNew(Export);
        }

        public override bool SupportsTemplate => false;
    }
}
