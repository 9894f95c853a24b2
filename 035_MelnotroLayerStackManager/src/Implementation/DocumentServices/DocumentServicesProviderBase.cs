/*
 * Builds a per-document dependency container as a child of the technology component's container,
 * registers the document, this provider and shared services in it, and exposes the resolved
 * services plus a set of overridable editors through IStackupDocumentServicesProvider. Derived
 * classes call Initialize after construction, since the constructor only stores the component and
 * document; until then Container, FeaturesProvider and the calculator are unset. Editors,
 * importer, validator and info service default to null and are supplied by overriding the
 * protected properties, which the explicit interface members forward. Derived classes raise
 * DocumentServicesChanged when what they return changes.
 */
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Logging;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Implementation.TechnologyComponent;
using System;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Implementation.DocumentServices
{
    public abstract class DocumentServicesProviderBase<TTechnologyComponent> : IStackupDocumentServicesProvider, IDisposable
        where TTechnologyComponent : StackupTechnologyComponentBase<IStackupTechnologyComponent>, IStackupTechnologyComponent
    {
        /// <summary>
        /// Holds the background calculator resolved in Initialize; this is what the provider
        /// returns as its calculator, not the plain TransmissionLineCalculator registration.
        /// </summary>
        private ITransmissionLineCalculator transmissionLineCalculator;

        public DocumentServicesProviderBase(TTechnologyComponent technologyComponent, IStackupDocumentInternal document)
        {
            TechnologyComponent = technologyComponent;
            Document = document;
        }

        public void Dispose()
        {
            Container.Dispose();
        }

        /// <summary>
        /// The order is required: SetupContainer configures Container, so the child container must
        /// exist first, and the two Resolve calls depend on the registrations made there.
        /// </summary>
        protected virtual void Initialize()
        {
            Container = ((IComponentInternal)TechnologyComponent).ComponentContainer.CreateChildContainer();
            SetupContainer();

            FeaturesProvider = Container.Resolve<FeaturesProvider>();
            transmissionLineCalculator = Container.Resolve<IBackgroundTransmissionLineCalculator>();
        }

        /// <summary>
        /// Overrides should call the base so FeaturesProvider and
        /// IBackgroundTransmissionLineCalculator stay registered for Initialize to resolve.
        /// </summary>
        protected virtual void SetupContainer()
        {
            Container.Configure(config =>
                {
                    config.RegisterInstance<IStackupDocumentServicesProvider>(this, LifetimePolicy.External);
                    config.RegisterInstance<IStackupDocument>(Document, LifetimePolicy.External);
                    config.RegisterInstance<IStackupDocumentInternal>(Document, LifetimePolicy.External);
                    // One instance is registered under both the concrete type and
                    // IFeaturesProvider, so resolving either yields the same object that
                    // Initialize stores.
                    FeaturesProvider featuresProvider = new FeaturesProvider();
                    config.RegisterInstance<FeaturesProvider>(featuresProvider, LifetimePolicy.Singleton);
                    config.RegisterInstance<IFeaturesProvider>(featuresProvider, LifetimePolicy.External);
                    // Registered as singletons, so repeated resolves from this container return
                    // one calculator of each type.
                    config.RegisterType<ITransmissionLineCalculator, TransmissionLineCalculator>(LifetimePolicy.Singleton);
                    config.RegisterType<IBackgroundTransmissionLineCalculator, BackgroundTransmissionLineCalculator>(LifetimePolicy.Singleton);
                }
            );
        }

        protected TTechnologyComponent TechnologyComponent { get; }

        protected IStackupDocumentInternal Document { get; }

        protected IDIContainer Container { get; private set; }

        protected FeaturesProvider FeaturesProvider { get; private set; }

        protected virtual void NegotiateFeatureSet(NegotiateFeatureSetEventArgs e) { }

        protected virtual void OnFeatureSetChanged() { }

        /// <summary>
        /// Each hook below returns null unless a derived class overrides it, and the matching
        /// interface member forwards that value unchanged.
        /// </summary>
        protected virtual IStackupImporter StackupImporter => null;

        protected virtual IValidatorProvider StackupValidatorProvider => null;

        protected virtual IStackupInfoService StackupInfoService => null;

        protected virtual IStackupEditorInternal StackupEditor => null;

        protected virtual ILayerStackEditorInternal StackEditor => null;

        protected virtual ILayerEditorInternal LayerEditor => null;

        protected virtual IViaSpanEditorInternal ViaSpanEditor => null;

        protected virtual IDrillSpanEditorInternal DrillSpanEditor => null;

        protected virtual IImpedanceProfileEditorInternal ImpedanceProfileEditor => null;

        protected virtual ITransmissionLineEditorInternal TransmissionLineEditor => null;

        protected virtual IBoardEditorInternal BoardEditor => null;

        protected ITransmissionLineCalculator TransmissionLineCalculator => transmissionLineCalculator;

        /// <summary>
        /// Yields null when Document is null instead of throwing.
        /// </summary>
        public IStackupIntegrationServicesProvider IntegrationServicesProvider => Document?.IntegrationServicesProvider;

        #region IStackupDocumentServicesProvider

        IFeaturesProvider IStackupDocumentServicesProvider.FeaturesProvider => FeaturesProvider;

        void IStackupDocumentServicesProvider.NegotiateFeatureSet(NegotiateFeatureSetEventArgs e) => NegotiateFeatureSet(e);

        void IStackupDocumentServicesProvider.OnFeatureSetChanged() => OnFeatureSetChanged();

        IStackupImporter IStackupDocumentServicesProvider.StackupImporter => StackupImporter;

        IValidatorProvider IStackupDocumentServicesProvider.StackupValidatorProvider => StackupValidatorProvider;

        IStackupInfoService IStackupDocumentServicesProvider.StackupInfoService => StackupInfoService;

        /// <summary>
        /// The document editor comes from the document itself and, unlike the other editors, cannot
        /// be replaced by an override.
        /// </summary>
        IStackupDocumentEditorInternal IStackupDocumentServicesProvider.DocumentEditor => Document.DocumentEditor;

        IStackupEditorInternal IStackupDocumentServicesProvider.StackupEditor => StackupEditor;

        ILayerStackEditorInternal IStackupDocumentServicesProvider.LayerStackEditor => StackEditor;

        ILayerEditorInternal IStackupDocumentServicesProvider.LayerEditor => LayerEditor;

        IViaSpanEditorInternal IStackupDocumentServicesProvider.ViaSpanEditor => ViaSpanEditor;

        IDrillSpanEditorInternal IStackupDocumentServicesProvider.DrillSpanEditor => DrillSpanEditor;

        IImpedanceProfileEditorInternal IStackupDocumentServicesProvider.ImpedanceProfileEditor => ImpedanceProfileEditor;

        ITransmissionLineEditorInternal IStackupDocumentServicesProvider.TransmissionLineEditor => TransmissionLineEditor;

        ITransmissionLineCalculator IStackupDocumentServicesProvider.TransmissionLineCalculator => TransmissionLineCalculator;

        IBoardEditorInternal IStackupDocumentServicesProvider.BoardEditor => BoardEditor;

        public event EventHandler DocumentServicesChanged;
        #endregion

        /// <summary>
        /// Raises the event with this provider as sender and no event data; derived classes call it
        /// after the services they expose change.
        /// </summary>
        protected void OnDocumentServicesChanged()
        {
            DocumentServicesChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
