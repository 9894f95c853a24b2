/*
 * A mutable value struct pairing a ViaSpanType with the text shown for it.
 */
namespace Melnotro.LayerStackManager.Integrations.ViaSpan
{
    public struct ViaSpanItem
    {
        public ViaSpanType Value { get; set; }
        public string DisplayName { get; set; }
    }
}
