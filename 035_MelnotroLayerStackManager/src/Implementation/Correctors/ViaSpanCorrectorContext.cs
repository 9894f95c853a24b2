/*
 * Working state for correcting one via span. It fetches the span by id from the model's stackup,
 * passes it to the shared layer-span context, and copies the span's Type and IsSymmetric into
 * editable properties. Correctors then change those copies rather than the original span.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using LayerStackManager.Implementation.DataModel;

    using StackupManagerApi;

    public class ViaSpanCorrectorContext : ElectricLayerSpanCorrectorContext
    {
        public ViaSpanCorrectorContext(StackupDataModel stackupDataModel, ViaSpanId viaSpanId)
            : base(stackupDataModel, viaSpanId.StackId, stackupDataModel.Stackup.GetViaSpan(viaSpanId))
        {
            Type = OriginalViaSpan.Type;
            IsSymmetric = OriginalViaSpan.IsSymmetric;
        }

        public IViaSpan OriginalViaSpan => (IViaSpan)OriginalLayerSpan;

        public override int? OriginalLayerSpanLength => OriginalViaSpan.LayerSpanLength;

        public override int? OriginalElectricLayerSpanLength => OriginalViaSpan.ElectricLayerSpanLength;

        public ViaSpanType Type { get; set; }

        public bool IsSymmetric { get; set; }
    }
}
