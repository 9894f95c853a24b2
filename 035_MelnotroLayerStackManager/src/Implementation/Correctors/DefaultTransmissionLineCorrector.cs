/*
 * Picks reference layers for a transmission line through the context helpers
 * CorrectTopRefLayerToAvailable and CorrectBotRefLayerToAvailable. Each mode decides which missing
 * reference to refill. The general mode refills a side whose original electric-layer count had a
 * value, the keep modes refill the opposite side only when both are gone, and the reset mode
 * refills both.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using Melnotro.LayerStackManager.Services;

    public class DefaultTransmissionLineCorrector : TransmissionLineCorrectorBase
    {
        public DefaultTransmissionLineCorrector(IStackupDocumentInternal document)
            : base(document)
        {
        }

        protected override void CorrectTransmissionLine(TransmissionLineCorrectorContext context)
        {
            if (context.TopRefLayer is null)
            {
                if (context.OriginalElectricLayersToTopRef.HasValue)
                {
                    context.CorrectTopRefLayerToAvailable();
                }
            }

            if (context.BotRefLayer is null)
            {
                if (context.OriginalElectricLayersToBottomRef.HasValue)
                {
                    context.CorrectBotRefLayerToAvailable();
                }
            }

            // Fallback so the line does not end with no reference at all: if neither side came
            // back above, both are tried, whatever the original counts were.
            if (context.TopRefLayer is null && context.BotRefLayer is null)
            {
                context.CorrectTopRefLayerToAvailable();
                context.CorrectBotRefLayerToAvailable();
            }
        }

        protected override void CorrectTransmissionLineToKeepTopRef(TransmissionLineCorrectorContext context)
        {
            // The kept top reference is never replaced; the bottom is filled only when the top is
            // missing too.
            if (context.TopRefLayer is null && context.BotRefLayer is null)
            {
                context.CorrectBotRefLayerToAvailable();
            }
        }

        protected override void CorrectTransmissionLineToKeepBotRef(TransmissionLineCorrectorContext context)
        {
            if (context.TopRefLayer is null && context.BotRefLayer is null)
            {
                context.CorrectTopRefLayerToAvailable();
            }
        }

        protected override void CorrectTransmissionLineToResetLayerRef(TransmissionLineCorrectorContext context)
        {
            context.CorrectTopRefLayerToAvailable();
            context.CorrectBotRefLayerToAvailable();
        }
    }
}
