/*
 * Re-selects a transmission line's top and bottom reference layers after a stackup change. It asks
 * the stackup info service which layers are now available and builds a context holding them
 * together with the line's original references. A subclass handler, chosen by the caller's
 * preference, then adjusts the references in that context. The chosen ids are written back to the
 * data model, the coated layer is recomputed from the service, and a line in four-point
 * calculation mode is switched to three-point.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using System;
    using System.Linq;

    using LayerStackManager.Services;

    public abstract class TransmissionLineCorrectorBase : StackupEntityCorrectorBase, ITransmissionLineCorrector
    {
        public TransmissionLineCorrectorBase(IStackupDocumentInternal document)
            : base(document)
        { }

        public void CorrectTransmissionLine(
            Implementation.DataModel.StackupDataModel stackupDataModel,
            ITransmissionLine transmissionLine,
            TransmissionLineCorrectorPreference preference,
            bool resetCoplanarReferenceLayers)
        {
            var transmissionLineId = transmissionLine.Id;
            // Both lists are materialized once, because the context indexes into them and counts
            // them repeatedly.
            var availableTopRefLayers = this.StackupInfoService.GetAvailableTopReferenceLayers(transmissionLineId).ToList();
            var availableBotRefLayers = this.StackupInfoService.GetAvailableBottomReferenceLayers(transmissionLineId).ToList();

            // The context checks the line's stored reference ids against these lists at
            // construction. An original reference that is no longer available starts out as null.
            var context = new TransmissionLineCorrectorContext(stackupDataModel, availableTopRefLayers, availableBotRefLayers, transmissionLineId);

            switch (preference)
            {
                case TransmissionLineCorrectorPreference.NoPreference:
                    this.CorrectTransmissionLine(context);
                    break;
                case TransmissionLineCorrectorPreference.KeepTopRef:
                    this.CorrectTransmissionLineToKeepTopRef(context);
                    break;
                case TransmissionLineCorrectorPreference.KeepBottomRef:
                    this.CorrectTransmissionLineToKeepBotRef(context);
                    break;
                case TransmissionLineCorrectorPreference.ResetLayerRef:
                    this.CorrectTransmissionLineToResetLayerRef(context);
                    break;
                default:
                    throw new Exception(string.Format(
                        @"Unknown transmission line correction preference: {0}",
                        preference));
            }

            // The handler always runs, but its result is discarded for a coplanar line unless the
            // caller asks to reset coplanar references. A non-coplanar line always gets both ids
            // written, including nulls.
            if (!transmissionLine.IsCoplanar || resetCoplanarReferenceLayers)
            {
                stackupDataModel.UpdateTransmissionLineTopRefLayerId(transmissionLineId, context.TopRefLayerId);
                stackupDataModel.UpdateTransmissionLineBottomRefLayerId(transmissionLineId, context.BotRefLayerId);
            }

            // The coated layer is refreshed for every preference. When the service reports none,
            // the stored id becomes null.
            var coatedLayer = StackupInfoService.GetAvailableCoatedLayer(transmissionLineId);
            stackupDataModel.UpdateTransmissionLineCoatedLayerId(transmissionLineId, coatedLayer?.Id);

            // Uses the line as captured before any of the updates above. Only four-point mode is
            // changed; every other mode is left as it was.
            if (context.OriginalTransmissionLine?.CalcMode == TLCalculationMode.CalcMode4Point)
            {
                stackupDataModel.UpdateTransmissionLineCalculationMode(transmissionLineId, TLCalculationMode.CalcMode3Point);
            }
        }

        /// <summary>
        /// Each handler works through the context's TopRefLayerId and BotRefLayerId, or the
        /// matching layer properties. Those two ids are the only values read back.
        /// </summary>
        protected abstract void CorrectTransmissionLine(TransmissionLineCorrectorContext context);

        protected abstract void CorrectTransmissionLineToKeepTopRef(TransmissionLineCorrectorContext context);

        protected abstract void CorrectTransmissionLineToKeepBotRef(TransmissionLineCorrectorContext context);

        protected abstract void CorrectTransmissionLineToResetLayerRef(TransmissionLineCorrectorContext context);
    }
}
