/*
 * Writes the bill of materials as CSV to the configured output file. It writes quoted title and
 * date lines and a quoted column header, then one row per schema component with every field
 * wrapped in double quotes.
 */
namespace Melnotro.BOM.Export.SimpleBOM
{
  using System.IO;
  using System.Threading.Tasks;

  using Melnotro.BOM.Schema;

  internal sealed class SimpleCsvExporterImpl : BomExporterAsyncImpl
  {
    public override async Task<string[]> ExportAsync()
    {
      using (var stream = FileUtils.CreateWithDirectories(Configuration.OutputFile))
      using (var writer = new StreamWriter(stream))
      {
        await WriteHeader(writer, Manager.Schema).ConfigureAwait(false);

        await WriteData(writer, Manager.Schema).ConfigureAwait(false);

        return new[]
               {
                 Configuration.OutputFile
               };
      }
    }

    public override bool SupportsTemplate => false;

    private async Task WriteHeader(TextWriter writer, IBomSchema schema)
    {
      var content = @"""Bill of Material for " + schema.DocumentFileName + "\"\r\n" +
                     @"""On " + schema.CreatedAt.ToShortDateString() + " at " + schema.CreatedAt.ToLongTimeString() + @"""" + "\r\n\r\n" +
                     @"""Comment"",""Pattern"",""Quantity"",""Components"",""Description""" + "\r\n\r\n";
      // The content ends with two line breaks and WriteLineAsync adds a third, so two blank lines
      // separate the column header from the data.
      await writer.WriteLineAsync(content).ConfigureAwait(false);
    }

    private async Task WriteData(TextWriter writer, IBomSchema schema)
    {
      // Unlike the fixed-width exporter, all designators go into a single field with no wrapping.
      foreach (var component in schema.Components)
        await
          writer.WriteLineAsync(string.Format(@"""{0}"",""{1}"",""{2}"",""{3}"",""{4}""", component.Parameters.StrValue["Comment"],
            component.Parameters.StrValue["Footprint"], component.Quantity,
            component.Parameters.StrValue["Designator"], component.Parameters.StrValue["Description"])).ConfigureAwait(false);
    }
  }
}
