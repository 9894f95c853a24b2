/*
 * Specializes the supplier link updater for this catalog, handing it a factory that creates part
 * choices of the ActiveBom type.
 */
using Melnotro.BOM.Catalog.Updaters;

#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Catalog.Updaters
{
    internal sealed class ActiveBomSupplierLinkUpdater : SupplierLinkUpdater
    {
        public ActiveBomSupplierLinkUpdater(IActiveBomCatalog catalog, bool useDirectApi)
            : base(catalog, () => catalog.Factory.CreatePartChoice(BomPartChoiceType.ActiveBom), useDirectApi)
        {
        }
    }
}
