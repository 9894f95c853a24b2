/*
 * Working state for correcting one drill span. It fetches the span by id from the model's stackup
 * and hands it to the shared layer-span context. It also seeds the editable Type and IsSymmetric
 * from that span, so correctors begin from the current values and overwrite only what they change.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using LayerStackManager.Implementation.DataModel;

    using StackupManagerApi;

    public class DrillSpanCorrectorContext : ElectricLayerSpanCorrectorContext
    {
        public DrillSpanCorrectorContext(StackupDataModel stackupDataModel, DrillSpanId drillSpanId)
            : base(stackupDataModel, drillSpanId.StackId, stackupDataModel.Stackup.GetDrillSpan(drillSpanId))
        {
            Type = OriginalDrillSpan.Type;
            IsSymmetric = OriginalDrillSpan.IsSymmetric;
        }

        public IDrillSpan OriginalDrillSpan => (IDrillSpan)OriginalLayerSpan;

        public override int? OriginalLayerSpanLength => OriginalDrillSpan.LayerSpanLength;

        public override int? OriginalElectricLayerSpanLength => OriginalDrillSpan.ElectricLayerSpanLength;

        public DrillSpanType Type { get; set; }

        public bool IsSymmetric { get; set; }
    }
}
