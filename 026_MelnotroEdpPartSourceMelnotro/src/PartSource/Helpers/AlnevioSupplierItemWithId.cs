/*
 * Holds a part item together with the PartId it belongs to.
 */
namespace Melnotro.Edp.PartSource.Melnotro.PartSource.Helpers
{
    using global::PartSource.Interface.Data;

    class AlnevioSupplierItemWithId
    {
        public PartItem Item { get; set; }

        public PartId Identifier { get; set; }
    }
}
