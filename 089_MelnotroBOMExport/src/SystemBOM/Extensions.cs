/*
 * Translates catalog lifecycle status ids into SystemBOM lifecycle ids through a fixed one-to-one
 * table covering New, ActiveProduction, ObsoleteDiscontinued, UnverifiedPreferred, Preferred and
 * Unknown.
 */
namespace Melnotro.BOM.Export.SystemBOM
{
  using System.Collections.Generic;

  using CatalogLifecycleId = Melnotro.BOM.Catalog.BomLifecycleStatusId;
  using ItemLifecycleId = Melnotro.SystemBOM.LifecycleStatusId;

  internal static class Extensions
  {
    /// <summary>
    /// Each catalog status maps to the SystemBOM value of the same name.
    /// </summary>
    private static readonly Dictionary<CatalogLifecycleId, ItemLifecycleId> BomToSystemBomLifecycleMapping =
      new Dictionary<CatalogLifecycleId, ItemLifecycleId>
      {
        [CatalogLifecycleId.New] = ItemLifecycleId.New,
        [CatalogLifecycleId.ActiveProduction] = ItemLifecycleId.ActiveProduction,
        [CatalogLifecycleId.ObsoleteDiscontinued] = ItemLifecycleId.ObsoleteDiscontinued,
        [CatalogLifecycleId.UnverifiedPreferred] = ItemLifecycleId.UnverifiedPreferred,
        [CatalogLifecycleId.Preferred] = ItemLifecycleId.Preferred,
        [CatalogLifecycleId.Unknown] = ItemLifecycleId.Unknown
      };

    public static ItemLifecycleId ToSystemBom(this CatalogLifecycleId lifecycleStatusId)
    {
      // The dictionary indexer throws KeyNotFoundException for any status id missing from the
      // table.
      return BomToSystemBomLifecycleMapping[lifecycleStatusId];
    }
  }
}
