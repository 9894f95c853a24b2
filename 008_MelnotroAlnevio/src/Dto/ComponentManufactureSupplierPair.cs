/*
 * Holds one supplier component and one manufacturer component together in a single object.
 */
namespace Melnotro.Alnevio.Dto
{
    public class ComponentManufactureSupplierPair
    {
        public MelnotroSupplierComponent SupplierComponent { get; set; }

        public MelnotroManufacturerComponent ManufacturerComponent { get; set; }
    }
}
