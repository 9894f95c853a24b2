/*
 * Automatic catalog item whose supply info is database-backed; besides the base fields it imports
 * a table name, and it registers with the supplier-link updater.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Catalog.Updaters;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class AutomaticDbLinkCatalogItem : ActiveBomCatalogItem
    {
        public AutomaticDbLinkCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.Automatic)
        {
        }

        private IBomDatabaseSupplyInfo DatabaseSupplyInfo
        {
            get { return SupplyInfo.AsDatabaseSupplyInfo(); }
        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new DatabaseSupplyInfo(this);
        }

        /// <summary>
        /// Base fields are imported first; a missing "DBTableName" sets the table name to an empty
        /// string.
        /// </summary>
        public override void ImportFrom(IParameterList parameters)
        {
            base.ImportFrom(parameters);

            // Import special fields:
            DatabaseSupplyInfo.TableName = parameters.Get("DBTableName", "");
        }

        public override bool CanUpdate
        {
            get { return true; }
        }

        protected override void DoRegisterForUpdate(IBomSupplyInfoUpdaters updaters)
        {
            updaters.SupplierLinkUpdater.RegisterForUpdate(SupplyInfo);
        }
    }
}
