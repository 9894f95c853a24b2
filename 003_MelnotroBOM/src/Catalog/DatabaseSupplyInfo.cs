/*
 * Supply information for a catalog item whose parameters come from a database: it carries a table
 * name, reports its parameter source as Database, and does nothing on import from a repository
 * component.
 */
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Catalog
{
    public sealed class DatabaseSupplyInfo : BomSupplyInfo, IBomDatabaseSupplyInfo
    {
        public DatabaseSupplyInfo(IBomCatalogItem catalogItem) 
            : base(catalogItem)
        {}

        public string TableName { get; set; }

        public override void ImportFrom(IBomRepositoryComponent component)
        {}

        public override BomParameterSource ParameterSource
        {
            get { return BomParameterSource.Database; }
        }
    }
}
