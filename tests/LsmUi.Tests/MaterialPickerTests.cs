using System;
using System.IO;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.AppDomains;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.MaterialLibrary;
using Melnotro.MaterialLibrary.Module.Settings.SystemOptions;
using Melnotro.MaterialLibrary.Services;
using Melnotro.MaterialLibrary.ViewModels;
using Xunit;

namespace LsmUi.Tests
{
    /// <summary>
    /// The material picker of the material library (the view model behind its Select Material
    /// dialog), over a library file, with the precision the host's PCB options give.
    /// </summary>
    public class MaterialPickerTests : IDisposable
    {
        private static readonly Guid CoreTypeId = new Guid("{5B0E3C51-8F1D-4C0E-9E6A-2D7B1F3A4C55}");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LsmUi.Tests." + Guid.NewGuid().ToString("N"));
        private readonly UnityContainerAdapter container = new UnityContainerAdapter();
        private readonly Guid materialId = Guid.NewGuid();

        public MaterialPickerTests()
        {
            Directory.CreateDirectory(folder);
            container.Configure(config =>
            {
                config.RegisterType<IMessenger, GalaSoftMessenger>(LifetimePolicy.Singleton);
                config.RegisterType<IServiceClientFactory, DefaultServiceClientFactory>();
                config.RegisterType<IExtensibleLibraryService, ExtensibleLibraryService>(NamedImplementations.ExtensibleLibraryServiceFromFile,
                    new CtorParameterOverride("storageFilePath", "storageFilePath parameter must be overriden"),
                    new CtorParameterOverride("isReadOnly", true));
                config.RegisterInstance<IComponentHostingProvider>(new Hosting(), LifetimePolicy.External);
                config.RegisterType<IEntityGridSettingsIdProvider, EntityGridSettingsIdProvider>(LifetimePolicy.Singleton);
                config.RegisterType<IColumnsProvider, MaterialLibraryColumnProvider>(LifetimePolicy.Singleton);
                config.RegisterType<IAttachedPropertiesProvider, AttachedPropertiesProvider>(LifetimePolicy.Singleton);
                config.RegisterType<IPropertyVisualMetadataProvider, PropertyVisualMetadataProvider>(LifetimePolicy.Singleton);
            });
            var library = new ExtensibleLibraryDataSource(container);
            library.SetSources(new[] { new SourceDefinition("User", new Uri(Path.Combine(folder, "Library.xml")), false) });
            var type = new TypeDefinition { Id = CoreTypeId, TypeName = "Core", DisplayName = "Core" };
            type.Properties.Add(new PropertyDefinition { PropertyName = "Thickness", PropertyType = typeof(LengthValue), Dimension = Dimension.Length, IsOptional = true });
            library.AddType(type, "User");
            var material = new EntityDefinition { Id = materialId, TypeId = CoreTypeId };
            material.Properties["Thickness"] = new LengthValue(0.1, LengthUnit.Millimeter);
            library.AddEntity(material, "User");
            container.Configure(config => config.RegisterInstance<IExtensibleLibraryDataSource>(library, LifetimePolicy.External));
        }

        public void Dispose()
        {
            container.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PickingAMaterialGivesItsReference_AndTheGridKeepsItsLayoutWhereTheModuleExportsIt()
        {
            var picker = new MaterialSelectorViewModel(container);
            picker.SelectedTypeId = CoreTypeId;

            picker.SelectedEntityId = materialId;

            Assert.Equal(materialId, picker.SelectedEntityReference.Value.Id);
            var section = picker.GridSettingsIdProvider.GetGridSettingsSectionId(picker.GrigSettingsKey, CoreTypeId);
            // The module's settings export names the picker's grid sections this way.
            Assert.Equal("/MaterialSelector/MainGrid/" + CoreTypeId, section.SectionKey);

            picker.SelectedEntityReference = null;
            Assert.Null(picker.SelectedEntityId);
        }

        [Fact]
        public void PickerShowsLengthsWithTheDigitsOfTheHostPcbOptions()
        {
            File.WriteAllText(Path.Combine(folder, "options.ini"), "[Folders]\nData=" + folder + "\n");
            var client = new Melnotro.HostStandIn.HostClient(new Melnotro.HostStandIn.IniFile(Path.Combine(folder, "options.ini")), TextWriter.Null);
            var applicationData = client.GetClientAPI().SpecialFolder_MelnotroApplicationData();
            Directory.CreateDirectory(applicationData);
            File.WriteAllText(Path.Combine(applicationData, "ADVPCB.INI"), "[SystemOptions]\nFractionalDigits_mil=4\n");
            container.Configure(config => config.RegisterInstance<IPrecisionProvider>(new PcbPrecisionProvider(client.GetOptionsManager(), applicationData), LifetimePolicy.External));
            var picker = new MaterialSelectorViewModel(container);

            picker.Initialize();

            var length = picker.Settings.DimPreferences.UnitPreferences.Dictionary[Dimension.Length];
            Assert.Equal(4, length.AutoPrecisions[UnitSystem.Imperial].Digits);
            Assert.Equal(5, length.AutoPrecisions[UnitSystem.Metric].Digits);
            Assert.Equal(6, length.AutoPrecisions[UnitSystem.Imperial].UnitsAutoPrecisionMap[((IDimValue)LengthInchValue.Zero).DimUnitId]);
        }

        private sealed class Hosting : IComponentHostingProvider
        {
            public string ComponentId => "MaterialLibraryModule";
            public ComponentHostingMode HostingMode => ComponentHostingMode.Local;
            public IAssemblyResolver AssemblyResolver => null;
            public string UserDataLocation => Path.GetTempPath();
            public void Dispose() { }
        }
    }
}
