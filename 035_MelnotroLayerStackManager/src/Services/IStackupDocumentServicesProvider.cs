/*
 * Bundles the services for one document: features provider, importer, validator provider, info
 * service, the internal editors, the transmission line calculator, integration services and the
 * board editor. It joins feature-set negotiation the same way the technology component does. It
 * raises DocumentServicesChanged and is IDisposable.
 */
using System;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Validation;

// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupDocumentServicesProvider : IDisposable
    {
        IFeaturesProvider FeaturesProvider { get; }

        void NegotiateFeatureSet(NegotiateFeatureSetEventArgs e);
        void OnFeatureSetChanged();

        IStackupImporter StackupImporter { get; }
        IValidatorProvider StackupValidatorProvider { get; } 
        IStackupInfoService StackupInfoService { get; }

        IStackupDocumentEditorInternal DocumentEditor { get; }
        IStackupEditorInternal StackupEditor { get; }
        ILayerStackEditorInternal LayerStackEditor { get; }
        ILayerEditorInternal LayerEditor { get; }
        IViaSpanEditorInternal ViaSpanEditor { get; }
        IDrillSpanEditorInternal DrillSpanEditor { get; }
        IImpedanceProfileEditorInternal ImpedanceProfileEditor { get; }
        ITransmissionLineEditorInternal TransmissionLineEditor { get; }
        /// <summary>
        /// Typed as the plain calculator. IBackgroundTransmissionLineCalculator extends this
        /// interface with a timeout and a Completed event.
        /// </summary>
        ITransmissionLineCalculator TransmissionLineCalculator { get; }
        IStackupIntegrationServicesProvider IntegrationServicesProvider { get; }
        /// <summary>
        /// Exposed here as the internal board editor, unlike the BoardEditor property on the
        /// document editor.
        /// </summary>
        IBoardEditorInternal BoardEditor { get; }

        event EventHandler DocumentServicesChanged;
    }
}
