namespace Melnotro.BOM.Export.Exporters
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Xsl;

    /// <summary>
    /// A special exporter that in fact performs XML export, transforms output into HTML file and deletes temporary files it produced.
    /// </summary>
    internal sealed class HtmlExporterImpl : XmlExporterImpl
    {
        public override string[] Export()
        {
            var originalOutputFile = Configuration.OutputFile;
            // The output path is switched to .xml so that the base XML export writes beside the
            // final HTML file.
            Configuration.OutputFile = Path.ChangeExtension(originalOutputFile, ".xml"); // Export as XML firstly ...

            try
            {
                var outFiles = base.Export();

                // Both files must be among the results, or First throws.
                var originalXmlFile = outFiles.First(fn => string.Equals(fn, Configuration.OutputFile, StringComparison.OrdinalIgnoreCase));
                var xslFile = outFiles.First(fn => string.Equals(Path.GetExtension(fn), ".xsl", StringComparison.OrdinalIgnoreCase));

                // The HTML file is written at the path the caller originally asked for.
                TransformToHtmlFile(originalXmlFile, xslFile, originalOutputFile); // ... and then transform as HTML

                // Delete temp files
                outFiles.ForEach(File.Delete);
            }
            finally
            {
                // restore original output file
                Configuration.OutputFile = originalOutputFile;
            }

            return new[] { Configuration.OutputFile };
        }

        public override Task<string[]> ExportAsync()
        {
            // This runs the synchronous export on a task.
            return Task<string[]>.Factory.StartNew(Export);
        }

        private static void TransformToHtmlFile(string xmlFilePath, string xslFilePath, string htmlFilePath)
        {
            var t = new XslCompiledTransform();
            t.Load(xslFilePath);

            var reader = new XmlTextReader(xmlFilePath)
            {
                DtdProcessing = DtdProcessing.Parse,
                XmlResolver = null
            };

            using (reader)
            {
                var writer = new XmlTextWriter(htmlFilePath, Encoding.UTF8)
                {
                    Formatting = Formatting.Indented,
                    Indentation = 2,
                    IndentChar = ' '
                };

                using (writer)
                {
                    // Cause browsers will probably require this attr to treat this XML file as HTML one
                    writer.WriteDocType("html", null, null, null);

                    t.Transform(reader, writer);
                }
            }
        }
    }
}
