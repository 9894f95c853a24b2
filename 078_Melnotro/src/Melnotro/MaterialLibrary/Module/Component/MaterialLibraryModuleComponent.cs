/*
 * Hosts the module's dependency container and loads the material library component from it on
 * first use. The constructor stores the owning module, prepares the lazy lookup and then runs
 * InitializeComponent. InitializeComponent restores the default component set before it registers
 * the loaded component into the container. The overrides here supply the standalone container,
 * which is built from the owning module, along with the container setup and the shared WPF
 * resource dictionary.
 */
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.IO.Modularity;
using Melnotro.Infrastructure.Security;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.MaterialLibrary.Component;
using Melnotro.MaterialLibrary.Components;
using Melnotro.MaterialLibrary.Module.Component.Configuration;
using System;

namespace Melnotro.MaterialLibrary.Module.Component
{
    class MaterialLibraryModuleComponent : UIComponentBase<IComponent>
    {
        Lazy<IMaterialLibraryComponent> mlcomponent;
        public MaterialLibraryModuleComponent(MaterialLibraryDxpModule dxpModule) : base(null, null)
        {
            this.DxpModule = dxpModule;
            // Lazy<T> with a factory delegate runs GetMlComponent at most once and caches a thrown
            // exception, so if the component is missing every later read of MlComponent rethrows
            // the same error.
            mlcomponent = new Lazy<IMaterialLibraryComponent>(this.GetMlComponent);            
            this.InitializeComponent();
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            this.ComponentContainer.Resolve<IComponentLoader>().RestoreDefaultComponentSet();
            
            this.ComponentContainer.Configure(config =>
            {
                if (MlComponent != null)
                {
                    config.RegisterInstance(MlComponent);
                }
            });
            
        }

        internal MaterialLibraryDxpModule DxpModule { get; }

        internal Infrastructure.Composition.IDIContainer ComponentContainer => base.ComponentContainer;

        protected override Infrastructure.Composition.IDIContainer CreateStandaloneContainer()
        {
            return Config.CreateModuleContainer(DxpModule);
        }

        protected override void SetupComponentContainer()
        {
            Config.SetupComponentContainer(this, this.ComponentContainer);
        }

        protected override void SetupComponentResources()
        {
            base.SetupComponentResources();
            this.AddComponentResource(new Uri("pack://application:,,,/Melnotro.Infrastructure.Wpf.Generic;component/Resources/Resources.xaml"));
        }

        internal IMaterialLibraryComponent MlComponent => mlcomponent.Value;

        IMaterialLibraryComponent GetMlComponent()
        {
            var component = this.ComponentContainer.Resolve<IComponentLoader>().GetComponent<IMaterialLibraryComponent>(ComponentReferences.MlComponent.Id);
            if (component == null)
            {
                throw new Exception($"Required component '{ComponentReferences.MlComponent}' is not installed or not available");
            }
            return component;
        }
    }

}
