/*
 * Corrects a drill span after an edit or a stack change. Every correction mode is sent to one
 * rule: snap both ends onto existing electric layers, then keep their index distance between one
 * and the electric layer count minus one. The symmetry step runs on its own and can only clear the
 * symmetric flag, never set it.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using Melnotro.LayerStackManager.Services;

    public class DefaultDrillSpanCorrector : DrillSpanCorrectorBase
    {
        public DefaultDrillSpanCorrector(IStackupDocumentInternal document)
            : base(document)
        {
        }

        protected override void CorrectDrillSpan(DrillSpanCorrectorContext context)
        {
            this.CorrectDrillSpanToKeepLayers(context);
        }


        protected override void CorrectDrillSpanToKeepType(DrillSpanCorrectorContext context)
        {
            this.CorrectDrillSpanToKeepLayers(context);
        }


        protected override void CorrectDrillSpanToKeepLayers(DrillSpanCorrectorContext context)
        {
            context.CorrectStartStopLayersToExistedElectric();
            // The range 1 to Count - 1 means both ends never sit on the same layer. For example,
            // with six electric layers and start and stop both at index 2 going down, the distance
            // 0 becomes 1 and the stop moves to index 3.
            context.CorrectAbsElectricLayerSpanLength(
                context.StackInfo.ElectricLayers,
                1,
                context.StackInfo.ElectricLayers.Count - 1);
        }


        /// <summary>
        /// Keeping the start or the stop gives the same result as the plain mode, because the rule
        /// above keeps the start unless the list edge forces it to move.
        /// </summary>
        protected override void CorrectDrillSpanToKeepStartLayer(DrillSpanCorrectorContext context)
        {
            this.CorrectDrillSpanToKeepLayers(context);
        }

        protected override void CorrectDrillSpanToKeepStopLayer(DrillSpanCorrectorContext context)
        {
            this.CorrectDrillSpanToKeepLayers(context);
        }


        protected override void CorrectDrillSpanSymmetry(DrillSpanCorrectorContext context)
        {
            if (this.IsCorrectSymmetryRequired(context))
            {
                context.IsSymmetric = false;
            }
        }

        private bool IsCorrectSymmetryRequired(DrillSpanCorrectorContext context)
        {
            string dummy;
            // Read-only documents are skipped before the editor is asked. The reason text from
            // CanDrillSpanBeSymmetric is discarded.
            return !this.Document.IsReadOnly &&
                   context.IsSymmetric &&
                   !this.Document.DocumentEditor.DrillSpanEditor.CanDrillSpanBeSymmetric(
                       context.OriginalDrillSpan.DrillSpanId,
                       out dummy);
        }
    }
}
