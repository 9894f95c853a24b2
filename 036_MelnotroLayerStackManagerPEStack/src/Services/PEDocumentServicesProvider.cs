/*
 * Builds the service set for a PE document. SetupContainer registers PE implementations of the
 * importer, validator provider, info service and editors in the container. Initialize resolves
 * them into fields, and the overridden properties hand those fields to the base provider. When the
 * active feature set changes, the layer-stack editor is kept only while the rigid-flex feature is
 * active, and a services-changed notification is raised only when that editor appears or
 * disappears.
 */
using System.Linq;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Logging;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Behaviors;
using static Melnotro.LayerStackManager.Component.Configuration.FeatureDescriptors;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.PEStackup.Component;
using Melnotro.LayerStackManager.PEStackup.Editors;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Services.FeatureServices;
using Melnotro.Validation;

namespace Melnotro.LayerStackManager.PEStackup.Services
{
    #region PEDocumentServicesProvider
    internal class PEDocumentServicesProvider : DocumentServicesProviderBase<PEStackupTechnologyComponent>
    {
        #region Private Members
        private IStackupImporter stackupImporter;
        private IValidatorProvider stackupValidatorProvider;
        private IStackupInfoService stackupInfoService;
        private IStackupEditorInternal stackupEditor;
        private ILayerStackEditorInternal stackEditor;
        private ILayerEditorInternal layerEditor;
        private IViaSpanEditorInternal viaSpanEditor;
        #endregion

        #region Constructors

        public PEDocumentServicesProvider(PEStackupTechnologyComponent technologyComponent, IStackupDocumentInternal document) : base(technologyComponent, document)
        {
            // Initialize resolves the types that SetupContainer registers, so it has to run once
            // the container has been configured.
            Initialize();
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Called when container was created. Asks derived classes to configure the container with required services.
        /// </summary>
        protected override void SetupContainer()
        {
            // The base setup runs first, then the PE types are registered in the same container.
            base.SetupContainer();
            // initialize specific behaviors
            Container.Configure(config =>
            {
                config.RegisterType<IStackupImporter, PEStackupImporter>(LifetimePolicy.Instance);
                // Registered under the name "StackupValidatorProvider", and Initialize resolves it
                // by that same name, so the two strings must stay identical.
                config.RegisterType<IValidatorProvider, PEStackupValidatorProvider>("StackupValidatorProvider",
                    LifetimePolicy.Instance);
                config.RegisterType<IStackupInfoService, PEStackupInfoService>(LifetimePolicy.Instance);
                config.RegisterType<IStackupEditorInternal, PEStackupEditor>(LifetimePolicy.Instance);
                config.RegisterType<ILayerEditorInternal, PELayerEditor>(LifetimePolicy.Instance);
                config.RegisterType<ILayerStackEditorInternal, PELayerStackEditor>(LifetimePolicy.Instance);
                config.RegisterType<IViaSpanEditorInternal, PEViaSpanEditor>(LifetimePolicy.Instance);
                config.RegisterType<IBoardEditorInternal, PEBoardEditor>(LifetimePolicy.Instance);
			});
        }

        /// <summary>
        /// Should obtain required services from the container and put them to private members.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Each field is filled from the container; the overridden properties at the end of the
            // class return these fields to the base provider.
            stackupImporter = Container.Resolve<IStackupImporter>();
            stackupValidatorProvider = Container.Resolve<IValidatorProvider>("StackupValidatorProvider");
            stackupInfoService = Container.Resolve<IStackupInfoService>();
            stackupEditor = Container.Resolve<IStackupEditorInternal>();
            // Resolved unconditionally here, so the stack editor is present until an
            // OnFeatureSetChanged call finds the rigid-flex feature inactive and clears it.
            stackEditor = Container.Resolve<ILayerStackEditorInternal>();
            layerEditor = Container.Resolve<ILayerEditorInternal>();
            viaSpanEditor = Container.Resolve<IViaSpanEditorInternal>();
        }

        /// <summary>
        /// Keeps stackEditor in step with the rigid-flex feature: it is resolved when the feature
        /// is active and the field is null, and cleared when the feature is inactive.
        /// OnDocumentServicesChanged fires only on those two transitions, so repeated calls with an
        /// unchanged feature set raise nothing.
        /// </summary>
        protected override void OnFeatureSetChanged()
        {
            base.OnFeatureSetChanged();
            if (Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(RigidFlexFeature.Id))
            {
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
        }

        protected override IStackupImporter StackupImporter => stackupImporter;
        protected override IValidatorProvider StackupValidatorProvider => stackupValidatorProvider;
        protected override IStackupInfoService StackupInfoService => stackupInfoService;
        protected override IStackupEditorInternal StackupEditor => stackupEditor;
        /// <summary>
        /// Null while the rigid-flex feature is inactive, so this property can return no editor.
        /// </summary>
        protected override ILayerStackEditorInternal StackEditor => stackEditor;
        protected override ILayerEditorInternal LayerEditor => layerEditor;
        protected override IViaSpanEditorInternal ViaSpanEditor => viaSpanEditor;


        #endregion
    }
    #endregion
}
