/*
 * Specializes the manufacturer link updater for this catalog, handing it a factory that creates
 * part choices of the ActiveBom type.
 */
using Melnotro.BOM.Catalog.Updaters;

#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Catalog.Updaters
{
    internal sealed class ActiveBomManufacturerLinkUpdater : ManufacturerLinkUpdater
    {
        public ActiveBomManufacturerLinkUpdater(IActiveBomCatalog catalog, bool useDirectApi)
            : base(catalog, () => catalog.Factory.CreatePartChoice(BomPartChoiceType.ActiveBom), useDirectApi)
        {
        }
    }
}
