/*
 * Specializes the vault part choice updater, handing it a factory that creates part choices of the
 * Vault type.
 */
using Melnotro.BOM.Catalog.Updaters;

#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Catalog.Updaters
{
    internal sealed class ActiveBomVaultPartChoiceUpdater : VaultPartChoiceUpdater
    {
        public ActiveBomVaultPartChoiceUpdater(IActiveBomCatalog catalog, bool useDirectApi)
            : base(catalog, () => catalog.Factory.CreatePartChoice(BomPartChoiceType.Vault), useDirectApi)
        {
        }
    }
}
