using System;
using System.IO;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.LayerStackManager.LayerSchema;
using Xunit;

namespace Lsm.Tests
{
    public class MaterialLibraryTests
    {
        private static readonly Guid MaterialTypeId = new Guid("{0B1F7C3A-5D2E-4A61-9C8B-3E4F5A6B7C8D}");

        internal static ExtensibleLibraryDataSource OpenLibrary(string path) =>
            OpenLibrary(new SourceDefinition("Library", new Uri(path), false));

        private static ExtensibleLibraryDataSource OpenLibrary(params ISourceDefinition[] sources)
        {
            var container = new UnityContainerAdapter();
            container.Configure(config =>
            {
                config.RegisterType<IMessenger, GalaSoftMessenger>(LifetimePolicy.Singleton);
                config.RegisterType<IServiceClientFactory, DefaultServiceClientFactory>();
                config.RegisterType<IExtensibleLibraryService, ExtensibleLibraryService>(NamedImplementations.ExtensibleLibraryServiceFromFile,
                    new CtorParameterOverride("storageFilePath", "storageFilePath parameter must be overriden"),
                    new CtorParameterOverride("isReadOnly", true));
            });
            var library = new ExtensibleLibraryDataSource(container);
            library.SetSources(sources);
            return library;
        }

        [Fact]
        public void BuiltInLibraryBesideTheAssemblyHoldsBoardMaterialsOfTheStackupMaterialTypes()
        {
            // The file the material library component (122) reads as its built-in source.
            var library = OpenLibrary(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data\\MelnotroLibrary.xml"));

            var core = library.GetEntitiesOfType(DefaultMaterialsSchemaTypes.CoreLayerMaterialTypeId).First();
            Assert.Equal(0.2, ((IDimValue)core.Properties["Thickness"]).ConvertTo(LengthUnit.Millimeter).Value, 6);
            Assert.Equal(4.4, ((IDimValue)core.Properties["DielectricConstant"]).Value, 6);
            Assert.NotEmpty(library.GetEntitiesOfType(DefaultMaterialsSchemaTypes.PrepregLayerMaterialTypeId));
            Assert.NotEmpty(library.GetEntitiesOfType(DefaultMaterialsSchemaTypes.FoilLayerMaterialTypeId));
        }

        [Fact]
        public void MaterialSavedToLibraryFileIsReadBack()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var materialId = Guid.NewGuid();
            try
            {
                var library = OpenLibrary(path);
                var type = new TypeDefinition { Id = MaterialTypeId, TypeName = "Core", DisplayName = "Core" };
                type.Properties.Add(new PropertyDefinition { PropertyName = "Thickness", PropertyType = typeof(LengthValue), Dimension = Dimension.Length, IsOptional = true });
                library.AddType(type, "Library");
                var material = new EntityDefinition { Id = materialId, TypeId = MaterialTypeId };
                material.Properties["Thickness"] = new LengthValue(0.2, LengthUnit.Millimeter);
                library.AddEntity(material, "Library");
                library.CommitChangesToSources();
                Assert.True(File.Exists(path));

                var reopened = OpenLibrary(path);
                var loaded = reopened.GetEntity(materialId);
                Assert.Equal("Core", reopened.GetTypeMetadata(MaterialTypeId).TypeName);
                Assert.Equal(0.2, ((IDimValue)loaded.Properties["Thickness"]).ConvertTo(LengthUnit.Millimeter).Value, 6);
            }
            finally
            {
                File.Delete(path);
                File.Delete(Path.ChangeExtension(path, ".bak"));
            }
        }

        [Fact]
        public void LibraryHasChangesOnlyUntilSaved_AndARefusedEditLeavesTheNextOneToBeSaved()
        {
            var userDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var userLibrary = Path.Combine(userDirectory, "Library.xml");
            Directory.CreateDirectory(userDirectory);
            try
            {
                // The material library component's sources: the built-in library and the user's library.
                var sources = new[]
                {
                    new SourceDefinition("Melnotro", new Uri("file://" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data\\MelnotroLibrary.xml")), false),
                    new SourceDefinition("User", new Uri("file://" + userLibrary), false)
                };
                var library = OpenLibrary(sources);
                Assert.False(library.HasChanges);

                var core = new EntityDefinition { Id = Guid.NewGuid(), TypeId = DefaultMaterialsSchemaTypes.CoreLayerMaterialTypeId };
                core.Properties["Name"] = "FR-4 0.3 mm";
                core.Properties["Thickness"] = new LengthValue(0.3, LengthUnit.Millimeter);
                library.AddEntity(core, "User");
                Assert.True(library.HasChanges);

                library.CommitChangesToSources();
                Assert.False(library.HasChanges);
                Assert.True(File.Exists(userLibrary));

                var refused = new EntityDefinition { Id = Guid.NewGuid(), TypeId = DefaultMaterialsSchemaTypes.CoreLayerMaterialTypeId };
                refused.Properties["Thickness"] = new MassValue(1, MassUnit.Gram);
                Assert.Throws<ValidationException>(() => library.AddEntity(refused, "User"));
                var thickness = library.GetTypeMetadata(DefaultMaterialsSchemaTypes.CoreLayerMaterialTypeId).DefaultProperties["Thickness"].Id;
                library.SetEntityProperty(core.Id, thickness, new LengthValue(0.25, LengthUnit.Millimeter));
                library.CommitChangesToSources();

                library.SetSources(sources);
                Assert.Equal(0.25, ((IDimValue)library.GetEntity(core.Id).Properties["Thickness"]).ConvertTo(LengthUnit.Millimeter).Value, 6);
            }
            finally
            {
                Directory.Delete(userDirectory, true);
            }
        }

        [Fact]
        public void UnreadableLibraryFileIsReadFromItsBackup()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var library = OpenLibrary(path);
                library.AddType(new TypeDefinition { Id = MaterialTypeId, TypeName = "Core" }, "Library");
                library.CommitChangesToSources();
                library.AddType(new TypeDefinition { Id = Guid.NewGuid(), TypeName = "Prepreg" }, "Library");
                library.CommitChangesToSources();
                File.WriteAllText(path, "not a library");

                var reopened = OpenLibrary(path);

                Assert.Equal("Core", reopened.GetTypeMetadata(MaterialTypeId).TypeName);
                Assert.DoesNotContain(reopened.GetDerivedTypes(Guid.Empty), t => t.TypeName == "Prepreg");
            }
            finally
            {
                File.Delete(path);
                File.Delete(Path.ChangeExtension(path, ".bak"));
            }
        }

        [Fact]
        public void RemovingABaseTypeRemovesEveryTypeDerivedFromIt()
        {
            var library = OpenLibrary(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"));
            var laminate = new TypeDefinition { Id = Guid.NewGuid(), BaseTypeId = MaterialTypeId, TypeName = "Laminate" };
            var core = new TypeDefinition { Id = Guid.NewGuid(), BaseTypeId = laminate.Id, TypeName = "Core" };
            library.AddType(new TypeDefinition { Id = MaterialTypeId, TypeName = "Material" }, "Library");
            library.AddType(laminate, "Library");
            library.AddType(core, "Library");

            library.RemoveType(MaterialTypeId);

            Assert.Null(library.GetTypeMetadata(laminate.Id));
            Assert.Null(library.GetTypeMetadata(core.Id));
        }

        [Fact]
        public void OlderLibraryFileThatCannotBeRewrittenIsStillRead()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var library = OpenLibrary(path);
                library.AddType(new TypeDefinition { Id = MaterialTypeId, TypeName = "Core" }, "Library");
                library.CommitChangesToSources();
                File.WriteAllText(path, File.ReadAllText(path).Replace(" Version=\"1.1.0.0\"", " Version=\"1.0.0.0\""));
                File.Delete(Path.ChangeExtension(path, ".bak"));

                // Held open without write sharing, so the upgrade cannot rewrite the file.
                using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    Assert.Equal("Core", OpenLibrary(path).GetTypeMetadata(MaterialTypeId).TypeName);
            }
            finally
            {
                File.Delete(path);
                File.Delete(Path.ChangeExtension(path, ".bak"));
            }
        }

        [Fact]
        public void ValueOfAnotherTypeIsRefused()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var library = OpenLibrary(path);
                var type = new TypeDefinition { Id = MaterialTypeId, TypeName = "Core" };
                type.Properties.Add(new PropertyDefinition { PropertyName = "Thickness", PropertyType = typeof(LengthValue), Dimension = Dimension.Length, IsOptional = true });
                library.AddType(type, "Library");
                var material = new EntityDefinition { Id = Guid.NewGuid(), TypeId = MaterialTypeId };
                material.Properties["Thickness"] = new MassValue(1, MassUnit.Gram);

                Assert.Throws<ValidationException>(() => library.AddEntity(material, "Library"));
                Assert.Null(library.GetEntity(material.Id));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
