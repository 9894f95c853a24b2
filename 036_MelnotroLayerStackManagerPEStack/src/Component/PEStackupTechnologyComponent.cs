/*
 * Plugs the PE stackup technology into the layer stack manager. The constructor runs
 * InitializeComponent, which resolves the two named schema providers that Config registers and
 * builds the linked-objects provider from the extension provider. The overridden properties then
 * hand those providers to the base class. After layer data changes, every visible layer in every
 * stack gets its material type updated, and PE conductive layers get ComponentPlacement set to
 * OuterMaster. The rigid-flex feature is removed from the negotiated feature set.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Features;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Implementation.TechnologyComponent;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.PEStackup.Component.Configuration;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.PEStackup.Component
{
	public class PEStackupTechnologyComponent
		: StackupTechnologyComponentBase<IStackupTechnologyComponent>
	{
		private ILayerSchemaProvider layerSchemaProvider;
		private ILayerSchemaExtensionProvider layerSchemaExtensionProvider;

		#region Constructor

		public PEStackupTechnologyComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
			: base(owner, parentContainer, dependencies)
		{
			InitializeComponent();
		}

		#endregion

		#region IComponent members

		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			layerSchemaProvider = ComponentContainer.Resolve<ILayerSchemaProvider>(NamedImplementations.PELayerSchemaProvider);
			layerSchemaExtensionProvider = ComponentContainer.Resolve<ILayerSchemaExtensionProvider>(NamedImplementations.PELayerSchemaExtensionProvider);

			LinkedObjectsProvider = new LayerTypeLinkedObjectsProvider(LayerSchemaExtensionProvider);
		}
		#endregion

		#region ComponentBase members

		protected override void SetupComponentContainer()
		{
			base.SetupComponentContainer();
			Config.SetupComponentContainer(this, ComponentContainer);
		}
		#endregion

		protected override void NegotiateFeatureSet(NegotiateFeatureSetEventArgs e)
		{
			base.NegotiateFeatureSet(e);
			// The null-conditional leaves a missing feature set untouched.
			e.CurrentFeatureSet?.Remove(FeatureDescriptors.RigidFlexFeature);
		}

		protected override void PostProcessLayersDataChanges(IStackupDataTransactionContext transactionContext)
		{
			base.PostProcessLayersDataChanges(transactionContext);

			// Without stacks there is nothing to update, so no update scope is opened.
			if(transactionContext.Stackup.Stacks.Count == 0)
			{
				return;
			}

			// All property changes below share one update scope, which ends when the using block
			// disposes it.
			using (var stackupModelScope = transactionContext.StackupDataModel.NewUpdateLayerScope())
			{
				foreach (var layer in transactionContext.Stackup.Stacks.SelectMany(stack => stack.Layers).Where(l => !l.IsHidden()))
				{
					//Pe Layers can have Inner-Master and Outer-Master as ComponentPlacement
					if(layer.IsPEConductiveLayer())
					{
						transactionContext.StackupDataModel.UpdateLayerProperty(stackupModelScope, layer.LayerId, "ComponentPlacement",
																					ComponentPlacement.OuterMaster, false);
					}
					UpdateLayerMaterialType(transactionContext, layer, stackupModelScope);
				}
			}
		}

		protected override ILayerSchemaProvider LayerSchemaProvider => layerSchemaProvider;

		protected override ILayerSchemaExtensionProvider LayerSchemaExtensionProvider => layerSchemaExtensionProvider;

		protected override IStackupDocumentServicesProvider CreateDocumentServicesProvider(IStackupDocument document)
		{
			// Resolves PEDocumentServicesProvider, registered in Config, and passes the given
			// document as its constructor argument named document.
			return ComponentContainer.Resolve<IStackupDocumentServicesProvider>(new CtorParameterOverride("document", document));
		}
	}

}
