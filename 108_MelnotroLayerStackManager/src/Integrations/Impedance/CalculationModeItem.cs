/*
 * A mutable value struct pairing a TLCalculationMode with the text shown for it.
 */
namespace Melnotro.LayerStackManager.Integrations.Impedance
{
    public struct CalculationModeItem
    {
        public TLCalculationMode Value { get; set; }
        public string DisplayName { get; set; }
    }
}
