namespace Melnotro.SupplyChain.Views.Dto.SupplierParts
{
    /// <summary>
    /// Overall rating of a supplier offer; offers sort best first by this value.
    /// </summary>
    public enum SupplierLinkAttentionLevel
    {
        Best,
        Good,
        Neutral,
        Attention,
        High,
        Critical,
        Unknown
    }
}
