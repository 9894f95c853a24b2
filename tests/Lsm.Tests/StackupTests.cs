using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.MaterialLibrary;
using Xunit;

namespace Lsm.Tests
{
    public class StackupTests
    {
        private static string[] Names(IStackupDocument document) => document.Stackup.DefaultStack.Layers.Select(l => l.Name).ToArray();

        private static double TotalMillimeters(IStackupDocument document) =>
            document.Stackup.DefaultStack.Layers.Aggregate(LengthValue.Zero, (sum, l) => sum + l.Thickness).ConvertTo(LengthUnit.Millimeter).Value;

        [Fact]
        public void NewDocumentHasTheLayersOfTheDefaultTemplate()
        {
            using (var host = new LsmHost())
            using (var document = host.Lsm.CreateNewStackupDocument())
            {
                Assert.Equal(new[] { "Top Solder", "Top Layer", "Dielectric 1", "Bottom Layer", "Bottom Solder" }, Names(document));
                Assert.Contains(host.Lsm.GetStackupTemplates(), t => t.IsDefault && t.DisplayName == "2 Layers");
                Assert.Equal(1.59, TotalMillimeters(document), 3);
                // The technology components are found by their ids and loaded with the manager.
                var technologies = host.Lsm.GetStackupTechnologyComponents().Select(c => c.GetType().Name).ToList();
                Assert.Contains("StandardStackupTechnologyComponent", technologies);
                Assert.Contains("PEStackupTechnologyComponent", technologies);
            }
        }

        [Fact]
        public void LayersAreInsertedMovedAndDeleted()
        {
            using (var host = new LsmHost())
            using (var document = host.Lsm.CreateNewStackupDocument())
            {
                var stack = document.Stackup.DefaultStack;
                var editor = document.DocumentEditor.LayerEditor;
                var core = stack.Layers.Single(l => l.Name == "Dielectric 1");

                var prepreg = editor.InsertDefaultLayer(StandardLayerSchemaTypes.PrepregLayerTypeId, stack.Id, core.Id, false);
                Assert.Equal(new[] { core.Id, prepreg.Id }, stack.Layers.Skip(2).Take(2).Select(l => l.Id));

                editor.MoveLayer(prepreg.LayerId, core.Id, true);
                Assert.Equal(new[] { prepreg.Id, core.Id }, stack.Layers.Skip(2).Take(2).Select(l => l.Id));

                editor.DeleteLayer(prepreg.LayerId);
                Assert.Equal(new[] { "Top Solder", "Top Layer", "Dielectric 1", "Bottom Layer", "Bottom Solder" }, Names(document));
            }
        }

        [Fact]
        public void SolderMaskIsInsertedIntoASingleCopperStack()
        {
            using (var host = new LsmHost())
            using (var document = host.Lsm.CreateNewStackupDocument())
            {
                var stack = document.Stackup.DefaultStack;
                var editor = document.DocumentEditor.LayerEditor;
                editor.DeleteLayer(stack.Layers.Single(l => l.Name == "Bottom Solder").LayerId);
                editor.DeleteLayer(stack.Layers.Single(l => l.Name == "Bottom Layer").LayerId);
                var core = stack.Layers.Single(l => l.Name == "Dielectric 1");

                var mask = editor.InsertDefaultLayer(BaseLayerSchemaTypes.SolderMaskLayerTypeId, stack.Id, core.Id, false);

                Assert.Equal(new[] { "Top Solder", "Top Layer", "Dielectric 1", mask.Name }.OrderBy(n => n), Names(document).OrderBy(n => n));
            }
        }

        [Fact]
        public void MaterialSetsTheLayerThicknessAndTheTotal()
        {
            var libraryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var materialTypeId = Guid.NewGuid();
            var materialId = Guid.NewGuid();
            try
            {
                var library = MaterialLibraryTests.OpenLibrary(libraryPath);
                var type = new TypeDefinition { Id = materialTypeId, TypeName = "CoreMaterial", DisplayName = "Core material" };
                type.Properties.Add(new PropertyDefinition { PropertyName = "Thickness", PropertyType = typeof(LengthValue), Dimension = Dimension.Length, IsOptional = true });
                type.Properties.Add(new PropertyDefinition { PropertyName = "DielectricConstant", PropertyType = typeof(DimensionlessValue), Dimension = Dimension.Dimensionless, IsOptional = true });
                library.AddType(type, "Library");
                var material = new EntityDefinition { Id = materialId, TypeId = materialTypeId };
                material.Properties["Thickness"] = new LengthValue(0.8, LengthUnit.Millimeter);
                material.Properties["DielectricConstant"] = new DimensionlessValue(4.5);
                library.AddEntity(material, "Library");

                using (var host = new LsmHost(config => config.RegisterInstance<IMaterialLibrary>(new HostMaterialLibrary(library))))
                using (var document = host.Lsm.CreateNewStackupDocument())
                {
                    var core = document.Stackup.DefaultStack.Layers.Single(l => l.Name == "Dielectric 1");
                    document.DocumentEditor.LayerEditor.EditLayerMaterialProperty(core.LayerId, materialId);

                    core = document.Stackup.DefaultStack.Layers.Single(l => l.Name == "Dielectric 1");
                    Assert.Equal(materialId, ((EntityReference)core.Properties["Material"]).Id);
                    Assert.Equal(0.8, core.Thickness.ConvertTo(LengthUnit.Millimeter).Value, 3);
                    Assert.Equal(0.89, TotalMillimeters(document), 3);
                }
            }
            finally
            {
                File.Delete(libraryPath);
            }
        }

        [Fact]
        public void StackInsertedBeforeTheFirstGetsItsLayers()
        {
            using (var host = new LsmHost())
            using (var document = host.Lsm.CreateNewStackupDocument())
            {
                var first = document.Stackup.DefaultStack;
                var layerIds = first.Layers.Select(l => l.Id).ToArray();

                var stack = document.DocumentEditor.StackEditor.InsertDefaultStack(first.Id, true);

                Assert.Equal(layerIds, document.Stackup.Stacks[stack.Id].Layers.Select(l => l.Id));
            }
        }

        [Fact]
        public void NewFileGoesToTheGivenDefaultDirectory()
        {
            var directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (var host = new LsmHost())
            {
                var provider = host.Lsm.CreateStackupDocumentDataFileProvider(false, true, "Board.stackupx", directory);

                Assert.Equal(Path.Combine(directory, "Board.stackupx"), provider.DocumentFileName);
            }
        }

        [Fact]
        public void SavedDocumentOpensWithItsLayers()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".stackupx");
            try
            {
                using (var host = new LsmHost())
                {
                    Guid prepregId;
                    using (var document = host.Lsm.CreateNewStackupDocument(path))
                    {
                        var stack = document.Stackup.DefaultStack;
                        var core = stack.Layers.Single(l => l.Name == "Dielectric 1");
                        prepregId = document.DocumentEditor.LayerEditor.InsertDefaultLayer(StandardLayerSchemaTypes.PrepregLayerTypeId, stack.Id, core.Id, false).Id;
                        document.SaveSilentToFile(StackupDocumentFormats.Xml_1_1);
                        Assert.False(document.HasChanges);
                    }

                    using (var reopened = host.Lsm.OpenStackupDocument(path, true))
                    {
                        var layers = reopened.Stackup.DefaultStack.Layers;
                        Assert.Equal(6, layers.Count);
                        Assert.Equal(prepregId, layers[3].Id);
                        Assert.Equal(StandardLayerSchemaTypes.PrepregLayerTypeId, layers[3].TypeId);
                        Assert.Equal(1.5, layers[2].Thickness.ConvertTo(LengthUnit.Millimeter).Value, 3);
                    }
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Version10DocumentKeepsTheCalculatedImpedanceOfItsTraces()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lsx");
            var stackId = Guid.NewGuid();
            var layerId = Guid.NewGuid();
            var trace = $@"<Traces><Trace LayerId=""{layerId}"" StackId=""{stackId}"" CalcMode=""Manual"" CalculatedImpedance=""{{0}}"" /></Traces>";
            File.WriteAllText(path, $@"<LayerStack Id=""{Guid.NewGuid()}"">
  <Stacks>
    <Stack Id=""{stackId}"">
      <Layers><Layer LayerId=""{layerId}"" Type=""{StandardLayerSchemaTypes.SignalLayerTypeId}"" Name=""Top Layer"" /></Layers>
    </Stack>
  </Stacks>
  <ImpedanceProfiles>
    <ImpedanceProfile Id=""{Guid.NewGuid()}"" Type=""Single"">{string.Format(trace, 50)}</ImpedanceProfile>
    <ImpedanceProfile Id=""{Guid.NewGuid()}"" Type=""Differential"">{string.Format(trace, 90)}</ImpedanceProfile>
  </ImpedanceProfiles>
</LayerStack>");
            try
            {
                using (var host = new LsmHost())
                using (var document = host.Lsm.OpenStackupDocument(path, true))
                {
                    var lines = document.Stackup.TransmissionLines;
                    Assert.Equal(50, lines.Single(l => !l.IsDifferential).ElectricParameters.Z?.ConvertTo(ElectricResistanceUnit.Ohm).Value);
                    Assert.Equal(90, lines.Single(l => l.IsDifferential).ElectricParameters.Zdif?.ConvertTo(ElectricResistanceUnit.Ohm).Value);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void BinaryLayerThicknessLoadsOnlyAsItsDeclaredType()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".stackupx");
            XNamespace ns = "http://layerstack.example/ns/LayerStackManager";
            // Stores the first layer thickness, still declared as LengthValue, as the binary form of the given value.
            Action<object> saveAsBinaryThickness = value =>
            {
                var saved = XDocument.Load(path);
                var thickness = saved.Descendants(ns + "Property").First(p => (string)p.Attribute("Name") == "Thickness");
                using (var stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, value);
                    thickness.SetAttributeValue("SerializationMethod", "BinarySerializer");
                    thickness.Value = Convert.ToBase64String(stream.ToArray());
                }
                saved.Save(path);
            };
            try
            {
                using (var host = new LsmHost())
                {
                    using (var document = host.Lsm.CreateNewStackupDocument(path))
                    {
                        document.SaveSilentToFile(StackupDocumentFormats.Xml_1_1);
                    }

                    saveAsBinaryThickness(new LengthValue(0.05, LengthUnit.Millimeter));
                    using (var reopened = host.Lsm.OpenStackupDocument(path, true))
                    {
                        Assert.Equal(0.05, reopened.Stackup.DefaultStack.Layers[0].Thickness.ConvertTo(LengthUnit.Millimeter).Value, 3);
                    }

                    // A value of another type than the declared LengthValue is refused.
                    saveAsBinaryThickness(new List<string> { "0.05mm" });
                    var error = Assert.ThrowsAny<Exception>(() => host.Lsm.OpenStackupDocument(path, true).Dispose());
                    Assert.Equal("Can not deserialize stackup document", error.Message);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
