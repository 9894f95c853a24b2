/*
 * Configures the dependency container of a standard stackup document with the standard importer,
 * validator provider, info service and editors, then resolves each one into a field that the
 * matching protected property returns. SetupContainer adds the registrations after the base ones,
 * and Initialize resolves from the container, so the registrations must exist before Initialize
 * runs. Afterwards OnFeatureSetChanged keeps the layer stack editor and the drill span editor in
 * step with the active feature set. It clears or re-resolves them and raises
 * OnDocumentServicesChanged only when one of them appears or disappears.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.StandardStackup.Component;
using Melnotro.LayerStackManager.StandardStackup.Component.Configuration;
using Melnotro.LayerStackManager.StandardStackup.Editors;
using FeatureDescriptors = Melnotro.LayerStackManager.Component.Configuration.FeatureDescriptors;

namespace Melnotro.LayerStackManager.StandardStackup.Services
{
    internal class StandardDocumentServicesProvider : DocumentServicesProviderBase<StandardStackupTechnologyComponent>
    {
        #region Constructor

        /// <summary>
        /// Initialize is called once the base constructor has run, so every field is resolved
        /// before the provider is handed out.
        /// </summary>
        public StandardDocumentServicesProvider(StandardStackupTechnologyComponent technologyComponent, IStackupDocumentInternal document)
            : base(technologyComponent, document)
        {
            Initialize();
        }

        #endregion

        #region Container setup

        protected override void SetupContainer()
        {
            // The base registrations are made first, and the standard types are then added to the
            // same container, each with the singleton lifetime policy.
            base.SetupContainer();

            #region Standard specific services

            // register main services
            Container.Configure(config =>
                                {
                                    config.RegisterType<IStackupImporter, StandardStackupImporter>(LifetimePolicy.Singleton);
                                    // The validator provider is registered under a name, and
                                    // Initialize must resolve it with exactly the same string to
                                    // reach this registration.
                                    config.RegisterType<IValidatorProvider, StandardStackupValidatorProvider>("StackupValidatorProvider", LifetimePolicy.Singleton);
                                    config.RegisterType<IStackupInfoService, StandardStackupInfoService>(LifetimePolicy.Singleton);
                                    config.RegisterType<IStackupEditorInternal, StandardStackupEditor>(LifetimePolicy.Singleton);
                                    config.RegisterType<ILayerEditorInternal, StandardLayerEditor>(LifetimePolicy.Singleton);
                                    config.RegisterType<ILayerStackEditorInternal, StandardLayerStackEditor>(LifetimePolicy.Singleton);
                                    config.RegisterType<IImpedanceProfileEditorInternal, ImpedanceProfileEditorBase>(LifetimePolicy.Singleton);
                                    config.RegisterType<ITransmissionLineEditorInternal, TransmissionLineEditorBase>(LifetimePolicy.Singleton);
                                    config.RegisterType<IViaSpanEditorInternal, StandardViaSpanEditor>(LifetimePolicy.Singleton);
                                    config.RegisterType<IDrillSpanEditorInternal, StandardDrillSpanEditor>(LifetimePolicy.Singleton);
                                });

            #endregion
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Every service is resolved here unconditionally, including the stack and drill span
            // editors; OnFeatureSetChanged later clears those two when their features are not
            // active.
            stackupImporter = Container.Resolve<IStackupImporter>();
            stackupValidatorProvider = Container.Resolve<IValidatorProvider>("StackupValidatorProvider");
            stackupInfoService = Container.Resolve<IStackupInfoService>();
            stackupEditor = Container.Resolve<IStackupEditorInternal>();
            stackEditor = Container.Resolve<ILayerStackEditorInternal>();
            layerEditor = Container.Resolve<ILayerEditorInternal>();
            viaSpanEditor = Container.Resolve<IViaSpanEditorInternal>();
            drillSpanEditor = Container.Resolve<IDrillSpanEditorInternal>();
            impedanceProfileEditor = Container.Resolve<IImpedanceProfileEditorInternal>();
            transmissionLineEditor = Container.Resolve<ITransmissionLineEditorInternal>();
        }

        #endregion

        #region Base methods

        protected override void OnFeatureSetChanged()
        {
            base.OnFeatureSetChanged();

            // The layer stack editor is exposed only while the rigid-flex feature is active;
            // FeatureDescriptors here is the alias for the general layer stack manager
            // descriptors.
            if (Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.RigidFlexFeature.Id))
            {
                // Listeners are told only on a real transition, absent to present here and present
                // to absent below, so repeated feature set changes with the same outcome raise
                // nothing.
                if (stackEditor == null)
                {
                    stackEditor = Container.Resolve<ILayerStackEditorInternal>();
                    OnDocumentServicesChanged();
                }
            }
            else
            {
                if (stackEditor != null)
                {
                    stackEditor = null;
                    OnDocumentServicesChanged();
                }
            }

            // Back drills are looked up in the standard stackup's own descriptors, written out in
            // full because the FeatureDescriptors alias points at the general ones; the drill span
            // editor follows the same toggle pattern.
            if (Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(StandardStackup.Component.Configuration.FeatureDescriptors.BackDrillsFeature.Id))
            {
                if (drillSpanEditor == null)
                {
                    drillSpanEditor = Container.Resolve<IDrillSpanEditorInternal>();
                    OnDocumentServicesChanged();
                }
            }
            else
            {
                if (drillSpanEditor != null)
                {
                    drillSpanEditor = null;
                    OnDocumentServicesChanged();
                }
            }
        }

        #endregion

        /// <summary>
        /// These overrides return the resolved fields, so StackEditor and DrillSpanEditor yield
        /// null whenever OnFeatureSetChanged has cleared them.
        /// </summary>
        protected override IStackupImporter StackupImporter => stackupImporter;
        protected override IValidatorProvider StackupValidatorProvider => stackupValidatorProvider;
        protected override IStackupInfoService StackupInfoService => stackupInfoService;
        protected override IStackupEditorInternal StackupEditor => stackupEditor;
        protected override ILayerStackEditorInternal StackEditor => stackEditor;
        protected override ILayerEditorInternal LayerEditor => layerEditor;
        protected override IViaSpanEditorInternal ViaSpanEditor => viaSpanEditor;
        protected override IDrillSpanEditorInternal DrillSpanEditor => drillSpanEditor;
        protected override IImpedanceProfileEditorInternal ImpedanceProfileEditor => impedanceProfileEditor;
        protected override ITransmissionLineEditorInternal TransmissionLineEditor => transmissionLineEditor;

        #region Private fields

        private IStackupImporter stackupImporter;
        private IValidatorProvider stackupValidatorProvider;
        private IStackupInfoService stackupInfoService;
        private IStackupEditorInternal stackupEditor;
        private ILayerStackEditorInternal stackEditor;
        private ILayerEditorInternal layerEditor;
        private IViaSpanEditorInternal viaSpanEditor;
        private IDrillSpanEditorInternal drillSpanEditor;
        private IImpedanceProfileEditorInternal impedanceProfileEditor;
        private ITransmissionLineEditorInternal transmissionLineEditor;

        #endregion
    }
}
