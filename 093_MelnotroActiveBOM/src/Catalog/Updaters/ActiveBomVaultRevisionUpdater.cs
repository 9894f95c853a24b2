/*
 * Specializes the vault revision updater for this catalog and always turns on comparing items
 * before an update.
 */
using Melnotro.BOM.Catalog.Updaters;

#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Catalog.Updaters
{
    internal sealed class ActiveBomVaultRevisionUpdater : VaultRevisionUpdater
    {
        protected override bool CompareItemsBeforeUpdate
        {
            get { return true; }
        }

        public ActiveBomVaultRevisionUpdater(IActiveBomCatalog catalog)
            : base(catalog)
        {
        }
    }
}
