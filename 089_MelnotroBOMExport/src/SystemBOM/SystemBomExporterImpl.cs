/*
 * Exports the BOM as a SystemBOM document written to the configured output file and returns that
 * path. A plain BOM manager yields items holding only component parameters. An ActiveBOM manager
 * also adds price totals and column aliases, and gives each item its ranked manufacturer solutions
 * with their supplier part choices, trimmed to the option limits. The async path runs the same
 * synchronous export on a task.
 */
namespace Melnotro.BOM.Export.SystemBOM
{
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Threading.Tasks;

  using Melnotro.ActiveBOM;
  using Melnotro.ActiveBOM.Catalog;
  using Melnotro.BOM.Options;
  using Melnotro.SystemBOM;

  internal sealed class SystemBomExporterImpl : BomExporterImpl
  {
    public override string[] Export()
    {
      using (var fileStream = FileUtils.CreateWithDirectories(Configuration.OutputFile))
      {
        // The using block closes the file after SystemBom.Save has written to it, and the path is
        // returned only if no exception escapes.
        ExportToStream(fileStream);

        return new[]
               {
                 Configuration.OutputFile
               };
      }
    }

    public override async Task<string[]> ExportAsync()
    {
      using (var stream = FileUtils.CreateWithDirectories(Configuration.OutputFile))
      {
        await ExportToStreamAsync(stream).ConfigureAwait(false);

        return new[]
               {
                 Configuration.OutputFile
               };
      }
    }

    public override bool SupportsTemplate => false;

    private void ExportToStream(Stream stream)
    {
      // ActiveBOM managers take the path that adds pricing and sourcing data.
      if (Manager.IsActiveBom())
      {
        ExportActiveBom(Manager.AsActiveBom(), stream);
      }
      else
      {
        ExportBom(Manager, stream);
      }
    }

    private Task ExportToStreamAsync(Stream stream)
    {
      // StartNew runs the synchronous export on a thread-pool thread, and ExportAsync awaits it
      // before the using block disposes the stream.
      return Task.Factory.StartNew(() => ExportToStream(stream));
    }

    private void ExportBom(IBomManager manager, Stream stream)
    {
      var systemBom = new SystemBom
                      {
                        ProductionQuantity = (uint)manager.Options.ProductionQuantity,
                        Currency = manager.Options.Currency
                      };
      foreach (var component in manager.Schema.Components)
      {
        var item = new BomItem();
        foreach (var parameter in component.Parameters)
        {
          // Each parameter's string value is stored under its name, so the item mirrors the
          // component's parameter list.
          item.Parameters[parameter.Name] = parameter.StrValue;
        }

        systemBom.Items.Add(item);
      }

      systemBom.Save(stream);
    }

    private void ExportActiveBom(IActiveBomManager manager, Stream stream)
    {
      var systemBom = new SystemBom
                      {
                        ProductionQuantity = (uint)manager.Options.ProductionQuantity,
                        Currency = manager.Options.Currency,
                        MultiVariant = manager.Options.MultiVariant,
                        ActualPriceTotal = manager.Schema.Totals.FloatValue["ActualPriceTotal"],
                        ActualPricePerBoard = manager.Schema.Totals.FloatValue["ActualPricePerBoard"],
                        TargetPriceTotal = manager.Schema.Totals.FloatValue["TargetPriceTotal"],
                        TargetPricePerBoard = manager.Schema.Totals.FloatValue["TargetPricePerBoard"]
                      };
      // Alias tuples become key-value pairs, with Item1 as the key and Item2 as the value.
      systemBom.ColumnAliases.AddRange(manager.Options.ColumnsAliases.Select(alias => new KeyValuePair<string, string>(alias.Item1, alias.Item2)));

      foreach (var component in manager.Schema.Components)
      {
        var item = new BomItem();
        foreach (var parameter in component.Parameters)
        {
          item.Parameters[parameter.Name] = parameter.StrValue;
        }

        var catalogItem = component.CatalogItem.AsActiveBom();
        // Solutions are visited in the order GetPrioritySolutions returns them, so the limit below
        // keeps the first ones.
        var prioritySolutions = manager.GetPrioritySolutions(catalogItem);
        var manufacturersCount = 0;
        foreach (var manufacturerSolution in prioritySolutions)
        {
          // The counter is incremented before the test: with SolutionsPerItem 2 the third solution
          // makes it 3 and stops the loop, and a limit of 0 keeps none.
          if (++manufacturersCount > manager.Options.SolutionsPerItem) break;

          // ToSystemBom throws if the solution's lifecycle status is not in the mapping table.
          var manufacturer = new ManufacturerData
                             {
                               Name = manufacturerSolution.Solution.Manufacturer,
                               Mpn = manufacturerSolution.Solution.ManufacturerPartNo,
                               Rank = manufacturerSolution.Solution.Rank,
                               LifecycleStatus = manufacturerSolution.Solution.LifecycleStatusId.ToSystemBom(),
                               PhotoUrl = manufacturerSolution.Solution.ProductPhotoUrl,
                               Packaging = manufacturerSolution.Solution.ManufacturerPackaging
                             };
          foreach (var partChoice in manufacturerSolution.PartChoices)
          {
            // Keeps part choices whose priority minus one is below SuppliersPerSolution. With a
            // limit of 2, priorities 1 and 2 give 0 and 1 and are kept, while priority 3 gives 2
            // and is skipped.
            if ((int)(partChoice.Priority - 1) >= manager.Options.SuppliersPerSolution) continue;

            // A negative available quantity becomes a null Stock.
            var supplier = new SupplierData
                           {
                             Name = partChoice.PartChoice.Supplier,
                             Spn = partChoice.PartChoice.SupplierPartNo,
                             Pinned = partChoice.Pinned,
                             Priority = partChoice.Priority,
                             Stock = partChoice.AvailableQuantity >= 0 ? (int?)partChoice.AvailableQuantity : null,
                             LastUpdate = partChoice.PartChoice.LastUpdatedAt,
                             SupplierUrl = partChoice.PartChoice.SupplierUrl,
                             OrderQuantity = partChoice.OrderQuantity,
                             UnitPrice = partChoice.UnitPrice,
                             OrderPrice = partChoice.OrderPrice,
                             Currency = partChoice.Currency,
                             Packaging = partChoice.PartChoice.SupplierPackaging
                           };
            manufacturer.Suppliers.Add(supplier);
          }

          item.Manufacturers.Add(manufacturer);
        }

        systemBom.Items.Add(item);
      }

      systemBom.Save(stream);
    }
  }
}
