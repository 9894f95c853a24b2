/*
 * Corrects one drill span after the stackup changes. It builds a context from the span's current
 * state and passes it to exactly one subclass handler, picked by the caller's preference. It then
 * writes the type and the start and stop layer ids from the context back into the data model. A
 * symmetry step runs last, and its flag is stored after the layers are settled. Subclasses supply
 * the five preference handlers and the symmetry step; this class only dispatches and commits.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using System;

    using LayerStackManager.Services;

    public abstract class DrillSpanCorrectorBase : StackupEntityCorrectorBase, IDrillSpanCorrector
    {
        public DrillSpanCorrectorBase(IStackupDocumentInternal document)
            : base(document)
        { }

        /// <summary>
        /// Handlers start from the span's existing values, because the context copies the original
        /// type and symmetry flag when it is built. A handler only has to change the values that
        /// need correcting.
        /// </summary>
        public void CorrectDrillSpan(Implementation.DataModel.StackupDataModel stackupDataModel, DrillSpanId drillSpanId, DrillSpanCorrectorPreference preference)
        {
            var context = new DrillSpanCorrectorContext(stackupDataModel, drillSpanId);

            // Only one handler runs. A preference outside the five known members throws a plain
            // Exception that names the value, and this happens before anything is written to the
            // model.
            switch (preference)
            {
                case DrillSpanCorrectorPreference.NoPreference:
                    this.CorrectDrillSpan(context);
                    break;
                case DrillSpanCorrectorPreference.KeepType:
                    this.CorrectDrillSpanToKeepType(context);
                    break;
                case DrillSpanCorrectorPreference.KeepLayers:
                    this.CorrectDrillSpanToKeepLayers(context);
                    break;
                case DrillSpanCorrectorPreference.KeepStartLayer:
                    this.CorrectDrillSpanToKeepStartLayer(context);
                    break;
                case DrillSpanCorrectorPreference.KeepStopLayer:
                    this.CorrectDrillSpanToKeepStopLayer(context);
                    break;
                default:
                    throw new Exception(string.Format(
                        @"Unknown drill span correction preference: {0}",
                        preference));
            }

            // Commits what the handler left in the context: the type first, then the start and
            // stop layer ids.
            stackupDataModel.UpdateDrillSpanType(drillSpanId, context.Type);
            stackupDataModel.UpdateDrillSpanStartLayerId(drillSpanId, context.StartLayerId);
            stackupDataModel.UpdateDrillSpanStopLayerId(drillSpanId, context.StopLayerId);
            stackupDataModel.UpdateDrillSpanType(drillSpanId, context.Type);
            // The symmetry step runs only after the handler's type and layers have been written
            // back. Its result is the last value stored, so it is based on the corrected span.
            this.CorrectDrillSpanSymmetry(context);
            stackupDataModel.UpdateDrillSpanIsSymmetric(drillSpanId, context.IsSymmetric);
        }

        /// <summary>
        /// Handler for NoPreference. Like the other handlers, it must leave its result in the
        /// context's Type, StartLayerId and StopLayerId, because only those are read back.
        /// </summary>
        protected abstract void CorrectDrillSpan(DrillSpanCorrectorContext context);

        protected abstract void CorrectDrillSpanToKeepType(DrillSpanCorrectorContext context);

        protected abstract void CorrectDrillSpanToKeepLayers(DrillSpanCorrectorContext context);

        protected abstract void CorrectDrillSpanToKeepStartLayer(DrillSpanCorrectorContext context);

        protected abstract void CorrectDrillSpanToKeepStopLayer(DrillSpanCorrectorContext context);

        /// <summary>
        /// Called once after whichever preference handler ran. It must set context.IsSymmetric for
        /// the corrected span.
        /// </summary>
        protected abstract void CorrectDrillSpanSymmetry(DrillSpanCorrectorContext context);
    }
}
