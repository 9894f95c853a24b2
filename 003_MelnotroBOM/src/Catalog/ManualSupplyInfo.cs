/*
 * Supply info entered by hand: it adds nothing to the base class except marking parameters written
 * through the source-less SetBomParameter overload as Manual.
 */
using Melnotro.BOM.Contracts;
using Melnotro.BOM.Export.Contracts;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Catalog
{
    public sealed class ManualSupplyInfo : BomSupplyInfo
    {
        public ManualSupplyInfo(IBomCatalogItem catalogItem)
            : base(catalogItem)
        {
        }

        public ManualSupplyInfo(IBomCatalogItem catalogItem, IBomPartChoiceCollection partChoices)
            : base (catalogItem, partChoices)
        {
        }

        public override BomParameterSource ParameterSource => BomParameterSource.Manual;
    }
}
