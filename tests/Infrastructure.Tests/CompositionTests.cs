using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Tests;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Validation;
using Xunit;

[assembly: ComponentDefinition("{0A6E5A5C-2B6D-4C1E-9B0A-5D7C2A1F3E11}", typeof(PluginComponent), Name = "Plugin", Dependencies = new[] { "{9D2B7E44-6C8A-4F1B-8E3D-2A4C6B8D0F22}" })]
[assembly: ComponentDefinition("{9D2B7E44-6C8A-4F1B-8E3D-2A4C6B8D0F22}", typeof(CoreComponent), Name = "Core")]

namespace Infrastructure.Tests
{
    public interface IPluginComponent : IComponent { }

    public class CoreComponent : ComponentBase<CoreComponent>
    {
        public CoreComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies) => InitializeComponent();
    }

    public class PluginComponent : ComponentBase<IPluginComponent>, IPluginComponent
    {
        public PluginComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies) => InitializeComponent();
    }

    public class Material
    {
        public string Name { get; set; }
        public double Thickness { get; set; }
    }

    public class Stackup
    {
    }

    public class MaterialValidator : ValidatorBase<Material, Stackup>
    {
        public MaterialValidator(Material objectToValidate, Stackup validationContext) : base(objectToValidate, validationContext) { }

        public override IValidationResult Validate()
        {
            var result = new ValidationResult(ValidationContext);
            if (ObjectToValidate.Thickness <= 0)
                result.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(Material.Thickness), "Thickness must be positive"));
            return result;
        }
    }

    public class Storage
    {
        public Storage(string path, int retries = 3)
        {
            Path = path;
            Retries = retries;
        }

        public string Path { get; }
        public int Retries { get; }
    }

    public class CompositionTests
    {
        [Fact]
        public void ContainerAppliesLifetimesAndParameterOverrides()
        {
            var container = new UnityContainerAdapter();
            container.Configure(c => c.RegisterType<Storage, Storage>("file", LifetimePolicy.Singleton, new CtorParameterOverride("path", "a.xml")));
            var child = container.CreateChildContainer();

            Assert.Same(container.Resolve<Storage>("file"), child.Resolve<Storage>("file"));
            Assert.Equal("a.xml", child.Resolve<Storage>("file").Path);
            Assert.Equal("b.xml", child.Resolve<Storage>(new CtorParameterOverride("path", "b.xml")).Path);
            Assert.Null(container.TryResolve<IComponentLoader>());
        }

        [Fact]
        public void LoaderLoadsComponentsByGuidWithTheirDependencies()
        {
            var provider = new ComponentProvider();
            provider.AddFromAssembly(typeof(CompositionTests).Assembly);
            var container = new UnityContainerAdapter();
            var loader = new ComponentLoader(provider, container);

            var plugin = loader.GetComponent<IPluginComponent>(new Guid("{0A6E5A5C-2B6D-4C1E-9B0A-5D7C2A1F3E11}"));

            Assert.IsType<PluginComponent>(plugin);
            Assert.IsType<CoreComponent>(plugin.Dependencies.Single());
            Assert.True(loader.IsComponentLoaded(new Guid("{9D2B7E44-6C8A-4F1B-8E3D-2A4C6B8D0F22}")));
            Assert.Null(loader.GetComponent<IPluginComponent>(Guid.NewGuid()));
        }

        [Fact]
        public void ValidatorProviderFindsTheRegisteredValidator()
        {
            var provider = new ValidatorProvider(new UnityContainerAdapter());
            provider.Configure(c => c.RegisterType<IValidator<Material, Stackup>, MaterialValidator>());
            var stackup = new Stackup();

            var result = provider.GetValidatorFor(new Material { Name = "FR-4", Thickness = 0 }, stackup).Validate();

            Assert.True(result.HasErrors);
            Assert.Same(stackup, result.ValidationContext);
            Assert.Null(provider.GetValidatorFor(new Storage("x"), stackup));
        }

        [Fact]
        public void SettingsAreKeptInTheSettingsFile()
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var id = new SettingsSectionId("MaterialLibrary", "/Grid");
                var source = new SettingsDataSource(new FileSettingsStorage(path));
                source.UpdateSection(new SettingsSection<Material>(id) { Data = new Material { Name = "Core", Thickness = 0.2 } });
                Assert.True(source.HasChanges);
                source.CommitChanges();

                var reread = new SettingsDataSource(new FileSettingsStorage(path)).GetSection<Material>(id);
                Assert.Equal("Core", reread.Data.Name);
                Assert.Equal(0.2, reread.Data.Thickness);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }
    }
}
