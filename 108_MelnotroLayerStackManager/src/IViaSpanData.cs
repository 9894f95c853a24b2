/*
 * A stored via span: id, custom and generated names, via type, and symmetry flag.
 */
namespace Melnotro.LayerStackManager
{
    using System;

    public interface IViaSpanData : ILayerSpanData
    {
        Guid        Id { get; }

        String      CustomName { get; }
        String      AutoName { get; }

        ViaSpanType Type { get; }
        Boolean     IsSymmetric { get; }
    }
}
