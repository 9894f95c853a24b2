/*
 * Writes the BOM grid as delimited text: an existing output file is deleted, then one caption line
 * and one line per component go through a single writer, with each value quoted and passed through
 * an overridable escaping hook. Subclasses choose only the divider and the escaping.
 */
namespace Melnotro.BOM.Export.Exporters
{
    using System;
    using System.IO;
    using System.Text;
    using System.Threading.Tasks;

    internal class BaseTextExporterImpl : BomExporterAsyncImpl
    {
        private readonly string parameterDivider;

        protected BaseTextExporterImpl(string parameterDivider)
        {
            this.parameterDivider = parameterDivider;
        }

        public override async Task<string[]> ExportAsync()
        {
            var grid = new BomGrid(Manager);

            // Any failure to delete the old file, whatever its exception, surfaces as
            // FileLockedCannotWriteException before anything is written.
            if (File.Exists(Configuration.OutputFile))
            {
                try
                {
                    File.Delete(Configuration.OutputFile);
                }
                catch
                {
                    throw new FileLockedCannotWriteException(Configuration.OutputFile);
                }
            }

            using (var stream = FileUtils.CreateWithDirectories(Configuration.OutputFile))
            using (var writer = new StreamWriter(stream, Configuration.Encoding))
            {
                // The header goes before the data so captions lead the file; both share one
                // writer, which is flushed and closed when the using blocks end.
                await WriteHeader(writer, grid).ConfigureAwait(false);
                await WriteData(writer, grid).ConfigureAwait(false);

                return new string[] { Configuration.OutputFile };
            }
        }

        public override bool SupportsTemplate => false;

        protected virtual string EscapeValue(string value)
        {
            return value;
        }

        private async Task WriteHeader(TextWriter writer, BomGrid grid)
        {
            var sb = new StringBuilder();

            foreach (var column in grid.Columns)
            {
                // A divider goes before every caption but the first, e.g. captions A and B with a
                // tab give A, tab, B.
                if (sb.Length > 0)
                {
                    sb.Append(parameterDivider);
                }

                sb.Append(column.Caption);
            }

            // The line terminator is appended explicitly, so the header is followed by no blank
            // line.
            var lineEnd = "\r\n";
            await writer.WriteAsync($"{sb}{lineEnd}").ConfigureAwait(false);
        }

        private async Task WriteData(TextWriter writer, BomGrid grid)
        {
            foreach (var row in grid.Rows)
            {
                var sb = new StringBuilder();

                foreach (var item in row.Values)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(parameterDivider);
                    }

                    // Every value is quoted after conversion and escaping, e.g. 10k becomes "10k";
                    // header captions are neither quoted nor escaped.
                    sb.Append("\"" + this.EscapeValue(ConvertFrom<object>.ToString(item.Value)) + "\"");
                }

                await writer.WriteLineAsync(sb.ToString()).ConfigureAwait(false);
            }
        }
    }
}
