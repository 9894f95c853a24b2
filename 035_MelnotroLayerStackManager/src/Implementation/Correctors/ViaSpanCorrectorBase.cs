/*
 * Corrects one via span after the stackup changes. The flow matches the drill-span corrector. It
 * builds a context from the span's current state and lets one subclass handler, chosen by the
 * caller's preference, adjust it. It then writes the type and the start and stop layer ids back to
 * the data model. Symmetry is decided last, after the layers are committed. Subclasses provide the
 * handlers; this class dispatches and commits.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using System;

    using LayerStackManager.Services;

    public abstract class ViaSpanCorrectorBase : StackupEntityCorrectorBase, IViaSpanCorrector
    {
        public ViaSpanCorrectorBase(IStackupDocumentInternal document)
            : base(document)
        { }

        public void CorrectViaSpan(Implementation.DataModel.StackupDataModel stackupDataModel, ViaSpanId viaSpanId, ViaSpanCorrectorPreference preference)
        {
            // The context starts from the span's current type and symmetry flag, so a handler only
            // overwrites what it corrects.
            var context = new ViaSpanCorrectorContext(stackupDataModel, viaSpanId);

            // Exactly one handler runs. An unknown preference throws a plain Exception that names
            // the value, and nothing is written to the model in that case.
            switch (preference)
            {
                case ViaSpanCorrectorPreference.NoPreference:
                    this.CorrectViaSpan(context);
                    break;
                case ViaSpanCorrectorPreference.KeepType:
                    this.CorrectViaSpanToKeepType(context);
                    break;
                case ViaSpanCorrectorPreference.KeepLayers:
                    this.CorrectViaSpanToKeepLayers(context);
                    break;
                case ViaSpanCorrectorPreference.KeepStartLayer:
                    this.CorrectViaSpanToKeepStartLayer(context);
                    break;
                case ViaSpanCorrectorPreference.KeepStopLayer:
                    this.CorrectViaSpanToKeepStopLayer(context);
                    break;
                default:
                    throw new Exception(string.Format(
                        @"Unknown via span correction preference: {0}",
                        preference));
            }

            // Writes back the handler's results: type, then start and stop layer ids.
            stackupDataModel.UpdateViaSpanType(viaSpanId, context.Type);
            stackupDataModel.UpdateViaSpanStartLayerId(viaSpanId, context.StartLayerId);
            stackupDataModel.UpdateViaSpanStopLayerId(viaSpanId, context.StopLayerId);
            stackupDataModel.UpdateViaSpanType(viaSpanId, context.Type);
            // The symmetry step sees the final layers and type. Its flag is the last value stored.
            this.CorrectViaSpanSymmetry(context);
            stackupDataModel.UpdateViaSpanIsSymmectric(viaSpanId, context.IsSymmetric);
        }

        /// <summary>
        /// Handler for NoPreference. Every handler must leave its answer in the context's Type,
        /// StartLayerId and StopLayerId.
        /// </summary>
        protected abstract void CorrectViaSpan(ViaSpanCorrectorContext context);

        protected abstract void CorrectViaSpanToKeepType(ViaSpanCorrectorContext context);

        protected abstract void CorrectViaSpanToKeepLayers(ViaSpanCorrectorContext context);

        protected abstract void CorrectViaSpanToKeepStartLayer(ViaSpanCorrectorContext context);

        protected abstract void CorrectViaSpanToKeepStopLayer(ViaSpanCorrectorContext context);

        /// <summary>
        /// Runs after every preference handler. It must set context.IsSymmetric.
        /// </summary>
        protected abstract void CorrectViaSpanSymmetry(ViaSpanCorrectorContext context);
    }
}
