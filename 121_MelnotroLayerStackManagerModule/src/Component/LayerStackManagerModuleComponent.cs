/*
 * Module-level component that owns the dependency-injection container for the layer stack manager
 * inside the host. Config creates and sets up that container. Initialization restores the default
 * component set, then registers the layer stack manager, its UI and its 3D visualization
 * components as External instances in the container. Each of these is fetched lazily from the
 * component loader.
 */
using System;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.Infrastructure.Wpf.Discovery;

using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Components;
using Melnotro.LayerStackManager.Module.Component.Configuration;
using Melnotro.LayerStackManager.UI.Component;
using Melnotro.LayerStackManager.UI.Parts;

namespace Melnotro.LayerStackManager.Module.Component
{
	public class NamedImplementations
	{
		public const string DocumentDataPcbProvider = "DocumentDataPcbProvider";
	}

	internal class LayerStackManagerModuleComponent : UIComponentBase<IComponent>, ILayerStackManagerModuleComponent
	{
		/// <summary>
		/// Resolved on first use through the component loader; Lazy caches the outcome, so each
		/// component is looked up at most once.
		/// </summary>
		private Lazy<ILayerStackManagerComponent> lsmComponent;
		private Lazy<ILayerStackManagerUIComponent> lsmUIComponent;
		private Lazy<IThreeDVisualizationComponent> threeDVisualizationComponent;

		public LayerStackManagerModuleComponent(LayerStackManagerDxpModule dxpModule)
			: base(null, null, new IComponent[0])
		{
			// DxpModule is set first because container creation and setup both read it.
			this.DxpModule = dxpModule;
			// The lazies must exist before InitializeComponent runs, because it reads all three
			// properties.
			this.lsmComponent = new Lazy<ILayerStackManagerComponent>(GetLsmComponent);
			this.lsmUIComponent = new Lazy<ILayerStackManagerUIComponent>(GetLsmUIComponent);
			this.threeDVisualizationComponent = new Lazy<IThreeDVisualizationComponent>(GetThreeDVisualizationComponent);

			InitializeComponent();
		}

		public ILayerStackManagerDxpModule DxpModule { get; }

		/// <summary>
		/// Exposes the base class's container at internal visibility so module code can resolve
		/// from it.
		/// </summary>
		internal IDIContainer ComponentContainer => base.ComponentContainer;

		#region Container Setup

		protected override IDIContainer CreateStandaloneContainer()
		{
			return Config.CreateModuleContainer(DxpModule as LayerStackManagerDxpModule);
		}

		protected override void SetupComponentContainer()
		{
			Config.SetupComponentContainer(this, this.ComponentContainer);
		}

		#endregion

		#region Component Initialization

		/// <summary>
		/// Reading each property here forces its lazy lookup. LsmComponent is required:
		/// GetLsmComponent throws when it is missing, so initialization fails. The UI and 3D
		/// components are optional and are skipped when the loader returns null.
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			ComponentContainer.Resolve<IComponentLoader>().RestoreDefaultComponentSet();

			ComponentContainer.Configure(config =>
			{
				if (LsmComponent != null)
				{
					config.RegisterInstance<ILayerStackManagerComponent>(LsmComponent, LifetimePolicy.External);
				}

				if (LsmUIComponent != null)
				{
					config.RegisterInstance<ILayerStackManagerUIComponent>(LsmUIComponent, LifetimePolicy.External);
				}

				if (ThreeDVisualizationComponent != null)
				{
					config.RegisterInstance<IThreeDVisualizationComponent>(ThreeDVisualizationComponent, LifetimePolicy.External);
				}
			});
		}

		protected override void SetupComponentResources()
		{
			base.SetupComponentResources();
			// Pack URI of Resources/Resources.xaml compiled into the
			// Melnotro.LayerStackManager.Module assembly.
			AddComponentResource(new Uri("pack://application:,,,/Melnotro.LayerStackManager.Module;component/Resources/Resources.xaml"));
		}

		#endregion

		#region LayerStackManagerComponent

		internal ILayerStackManagerComponent LsmComponent => lsmComponent.Value;

		private ILayerStackManagerComponent GetLsmComponent()
		{
			// Looked up by the component id from ComponentReferences; a null result means the
			// component is not installed.
			var lsmComponent = ComponentContainer.Resolve<IComponentLoader>()
				.GetComponent<ILayerStackManagerComponent>(ComponentReferences.LsmComponent.Id);

			if (lsmComponent == null)
			{
				throw new Exception(
					$"Required component '{ComponentReferences.LsmComponent}' is not installed or not available");
			}

			return lsmComponent;
		}

		#endregion

		#region LayerStackManagerUIComponent

		internal ILayerStackManagerUIComponent LsmUIComponent => lsmUIComponent.Value;

		private ILayerStackManagerUIComponent GetLsmUIComponent()
		{
			return ComponentContainer.Resolve<IComponentLoader>()
				.GetComponent<ILayerStackManagerUIComponent>(ComponentReferences.LsmUIComponent.Id);
		}

		#endregion

		#region IThreeDVisualizationComponent

		internal IThreeDVisualizationComponent ThreeDVisualizationComponent => threeDVisualizationComponent.Value;

		private IThreeDVisualizationComponent GetThreeDVisualizationComponent()
		{
			return ComponentContainer.Resolve<IComponentLoader>()
				.GetComponent<IThreeDVisualizationComponent>(ComponentReferences.LsmVisualizationUIComponent.Id);
		}

		#endregion
	}
}
