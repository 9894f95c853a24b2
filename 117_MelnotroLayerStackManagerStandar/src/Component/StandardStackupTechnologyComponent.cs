/*
 * Plugs the standard stack-up technology into the layer stack manager. At construction it
 * registers default features, resolves its two schema providers from its own container and builds
 * the linked-objects provider. After each layer-data transaction it normalizes the default stack's
 * outer electric layers: it pins their component placement and copper orientation to the top and
 * bottom sides and refreshes their material type. When the standard stack-up feature has been
 * added, it refreshes material types for all visible layers. It then recomputes copper orientation
 * for every layer that carries that property, and it resolves document services per document from
 * the component container.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.TechnologyComponent;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.StandardStackup.Services;
using Melnotro.LayerStackManager.Implementation.Editors;

namespace Melnotro.LayerStackManager.StandardStackup.Component
{
    /// <summary>
    /// Standard stack-up pluggable technology component.
    /// </summary>
    public class StandardStackupTechnologyComponent : StackupTechnologyComponentBase<IStackupTechnologyComponent>
    {
        /// <summary>
        /// These fields are set in InitializeComponent and exposed through the overridden schema
        /// provider properties; they are null until then.
        /// </summary>
        private ILayerSchemaProvider layerSchemaProvider;
        private ILayerSchemaExtensionProvider layerSchemaExtensionProvider;

        /// <summary>
        /// Creates an instance of <see cref="StandardStackupTechnologyComponent"/>.
        /// </summary>
        /// <param name="owner">The component owner.</param>
        /// <param name="parentContainer">The container to create new per-component container as child.</param>
        /// <param name="dependencies">The component dependencies.</param>
        public StandardStackupTechnologyComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here: both providers are resolved first, because LinkedObjectsProvider is
        /// built from the LayerSchemaExtensionProvider property, which returns the field assigned
        /// just before it.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            DefaultFeaturesProvider.AddFeature(FeatureDescriptors.RigidFlexFeature, true);
            DefaultFeaturesProvider.AddFeature(Configuration.FeatureDescriptors.BackDrillsFeature, true);
            
            layerSchemaProvider = ComponentContainer.Resolve<ILayerSchemaProvider>(NamedImplementations.StandardLayerSchemaProvider);
            layerSchemaExtensionProvider = ComponentContainer.Resolve<ILayerSchemaExtensionProvider>(NamedImplementations.StandardLayerSchemaExtensionProvider);
            LinkedObjectsProvider = new LayerTypeLinkedObjectsProvider(LayerSchemaExtensionProvider);
        }

        protected override void SetupComponentContainer()
        {
            // Base setup runs first, and then the standard registrations from Config are added to
            // the same ComponentContainer.
            base.SetupComponentContainer();
            Configuration.Config.SetupComponentContainer(this, ComponentContainer);
        }

        /// <summary>
        /// Each fix-up below opens its own update-layer scope. The outer-layer fixes write only
        /// when the stored value differs, while the material and final orientation passes write
        /// without comparing.
        /// </summary>
        protected override void PostProcessLayersDataChanges(IStackupDataTransactionContext transactionContext)
        {
            base.PostProcessLayersDataChanges(transactionContext);


            // Without a default stack there are no outer layers to normalize, so the feature and
            // orientation passes are skipped as well.
            if (transactionContext.Stackup.DefaultStack == null)
            {
                return;
            }

            var stackInfo = transactionContext.Stackup.GetLayerStackInfo(transactionContext.Stackup.DefaultStack.Id);

            // The null-conditional check with == true skips a missing top electric layer, and the
            // two-argument static Equals still works when GetOrDefault yields null.
            if (stackInfo.TopElectricLayer?.IsComponents() == true &&
                !Equals(stackInfo.TopElectricLayer.Properties.GetOrDefault(PropertyIds.ComponentPlacement),
                    ComponentPlacement.Top))
            {
                using (var scope = transactionContext.StackupDataModel.NewUpdateLayerScope())
                {
                    transactionContext.StackupDataModel.UpdateLayerProperty(scope,
                        stackInfo.TopElectricLayer.LayerId, PropertyIds.ComponentPlacement,
                        ComponentPlacement.Top);
                }
            }

            if (stackInfo.BotElectricLayer?.IsComponents() == true &&
                !Equals(stackInfo.BotElectricLayer.Properties.GetOrDefault(PropertyIds.ComponentPlacement),
                    ComponentPlacement.Bottom))
            {
                using (var scope = transactionContext.StackupDataModel.NewUpdateLayerScope())
                {
                    transactionContext.StackupDataModel.UpdateLayerProperty(scope,
                        stackInfo.BotElectricLayer.LayerId, PropertyIds.ComponentPlacement,
                        ComponentPlacement.Bottom);
                }
            }

            // The top electric layer must read DrilledHoles and the bottom one
            // OppositeSideWhenSeen. After the orientation changes, the layer's material type is
            // refreshed inside the same scope.
            if (stackInfo.TopElectricLayer?.IsElectric() == true &&
                !Equals(stackInfo.TopElectricLayer.Properties.GetOrDefault(PropertyIds.CopperOrientation),
                    CopperOrientation.DrilledHoles))
            {
                using (var scope = transactionContext.StackupDataModel.NewUpdateLayerScope())
                {
                    transactionContext.StackupDataModel.UpdateLayerProperty(scope,
                        stackInfo.TopElectricLayer.LayerId, PropertyIds.CopperOrientation,
                        CopperOrientation.DrilledHoles);
                    UpdateLayerMaterialType(transactionContext, stackInfo.TopElectricLayer, scope);
                }
            }

            if (stackInfo.BotElectricLayer?.IsElectric() == true &&
                !Equals(stackInfo.BotElectricLayer.Properties.GetOrDefault(PropertyIds.CopperOrientation),
                    CopperOrientation.OppositeSideWhenSeen))
            {
                using (var scope = transactionContext.StackupDataModel.NewUpdateLayerScope())
                {
                    transactionContext.StackupDataModel.UpdateLayerProperty(scope,
                        stackInfo.BotElectricLayer.LayerId, PropertyIds.CopperOrientation,
                        CopperOrientation.OppositeSideWhenSeen);
                    UpdateLayerMaterialType(transactionContext, stackInfo.BotElectricLayer, scope);
                }
            }

            // TransactionStateTracker may be null. When this transaction's state marks the
            // standard stack-up feature as added, material types are refreshed across every stack,
            // not only the default one, and hidden layers are skipped.
            var stackupFeatureState = transactionContext.TransactionStateTracker?.GetState(FeatureDescriptors.StandardStackupFeature);
            if (stackupFeatureState?.IsAdded == true)
            {
                using (var scope = transactionContext.StackupDataModel.NewUpdateLayerScope())
                {
                    var stackedLayers = transactionContext.Stackup.Stacks.SelectMany(x => x.Layers).Where(x => !x.IsHidden());
                    foreach (var layer in stackedLayers)
                        UpdateLayerMaterialType(transactionContext, layer, scope);
                }
            }

            // This pass runs on every post-process over all layers of all stacks, hidden ones
            // included. It recomputes orientation through LayerHelper and writes after the
            // outer-layer fixes above.
            using(var scope = transactionContext.StackupDataModel.NewUpdateLayerScope())
            {
                var stackedLayers = transactionContext.Stackup.Stacks.SelectMany(x => x.Layers);
                foreach (var layer in stackedLayers)
                    UpdateLayerOrientation(transactionContext, layer, scope);
            }
        }

      

        /// <summary>
        /// Only layers whose property bag already contains CopperOrientation are touched, so layers
        /// without it never gain it; a null layer or a null property bag is skipped.
        /// </summary>
        private void UpdateLayerOrientation(IStackupDataTransactionContext transactionContext,
                                                    ILayer layer,
                                                    StackupDataModel.UpdateLayerScope updateLayerScope)
        {
            if (layer?.Properties != null && layer.Properties.ContainsKey(PropertyIds.CopperOrientation))
            {
                var orientation = LayerHelper.GetCooperOrientation(layer);
                transactionContext.StackupDataModel.UpdateLayerProperty(updateLayerScope,
                        layer.LayerId, PropertyIds.CopperOrientation, orientation);
            }
        }

        /// <summary>
        /// Both overrides return the fields resolved in InitializeComponent.
        /// </summary>
        protected override ILayerSchemaProvider LayerSchemaProvider
        {
            get
            {
                return layerSchemaProvider;
            }
        }

        protected override ILayerSchemaExtensionProvider LayerSchemaExtensionProvider
        {
            get
            {
                return layerSchemaExtensionProvider;
            }
        }


        /// <summary>
        /// CtorParameterOverride supplies the document argument by parameter name, so the
        /// registered provider's constructor parameter must be named document for this resolve to
        /// bind it.
        /// </summary>
        protected override IStackupDocumentServicesProvider CreateDocumentServicesProvider(IStackupDocument document)
        {
            return ComponentContainer.Resolve<IStackupDocumentServicesProvider>(new CtorParameterOverride("document", document));
        }
    }
}
