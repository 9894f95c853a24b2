/*
 * Writes a fixed-width text bill of materials to the configured output file. It starts with a
 * header giving the document name, the creation time and the column titles, then writes one row
 * per schema component. Group components list their members' designators, wrapped onto
 * continuation lines aligned under the Components column.
 */
namespace Melnotro.BOM.Export.SimpleBOM
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Threading.Tasks;

  using Melnotro.BOM.Schema;

  internal sealed class SimpleBomExporterImpl : BomExporterAsyncImpl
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
      var header = $"Bill of Material for {schema.DocumentFileName}\r\n" +
                    $"On {schema.CreatedAt.ToShortDateString()} at {schema.CreatedAt.ToLongTimeString()}\r\n\r\n" +
                    String.Concat(" Comment             Pattern     Quantity  Components                   Description\r\n",
                      "-----------------------------------------------------------------------------------\r\n");
      // The header already ends with a line break, so WriteLineAsync leaves a blank line before
      // the data.
      await writer.WriteLineAsync(header).ConfigureAwait(false);
    }

    private async Task WriteData(TextWriter writer, IBomSchema schema)
    {
      foreach (var component in schema.Components)
      {
        var designatorLines = new List<string>();

        string designator;
        if (component.IsGroup())
        {
          designator = "";
          foreach (var groupedComponent in component.AsGroup().Components)
          {
            var designatorValue = groupedComponent.Parameters.StrValue["Designator"];
            // Starts a new line when the running text plus the next designator exceeds 27
            // characters; for example, 25 characters plus "R10" makes 28, so "R10" begins the next
            // line.
            if (designator.Length + designatorValue.Length > 27)
            {
              designatorLines.Add(designator);
              designator = "";
            }

            if (designator != "") designator += ", ";
            designator += designatorValue;
          }
        }
        else
        {
          designator = component.Parameters.StrValue["Designator"];
        }

        // Nothing is written for a component whose designator text is empty, since only
        // designatorLines drives the output below.
        if (designator != "") designatorLines.Add(designator);

        for (var i = 0; i < designatorLines.Count; i++)
        {
          if (i == 0)
          {
            // PadRight and PadLeft only pad, so a longer value pushes the later columns to the
            // right.
            await writer.WriteLineAsync(
              String.Concat(" ",
                component.Parameters.StrValue["Comment"].PadRight(19), " ",
                component.Parameters.StrValue["Footprint"].PadRight(13), " ",
                component.Quantity.ToString().PadLeft(4), "    ",
                designatorLines[i].PadRight(28), " ",
                component.Parameters.StrValue["Description"])).ConfigureAwait(false);
          }
          else
          {
            // 43 spaces match the first row's prefix, 1 + 19 + 1 + 13 + 1 + 4 + 4, so continuation
            // designators line up under the Components column.
            await writer.WriteLineAsync(new string(' ', 43) + designatorLines[i]).ConfigureAwait(false);
          }
        }
      }
    }
  }
}
