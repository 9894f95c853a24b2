using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// Signals (047) built over the connectivity model of a project's sheets.
    /// </summary>
    public class SignalsTests
    {
        static SignalsTests()
        {
            new SchDataModelFactory().CreateDataModel();
        }

        internal static ProjectData BuildProject(SchematicFixture fixture) => BuildProject(fixture, out _);

        /// <summary>Builds the sheet into a project, keeping the sheet's builder for later edits.</summary>
        internal static ProjectData BuildProject(SchematicFixture fixture, out SchematicBuilder builder)
        {
            fixture.Port.SetStyle(Rt_Schematic.TPortArrowStyle.eLeft);
            fixture.Part.SetCurrentPartID(1);
            fixture.Pin1.SetOwnerPartId(1);
            fixture.Pin2.SetOwnerPartId(1);
            var idGenerator = new IdGenerator();
            fixture.Sheet.SetUniqueId(idGenerator.GenerateUniqueId());
            builder = SchematicBuilder.Build(@"C:\P\Sheet1.SchDoc", fixture.Sheet, idGenerator, SchematicDataState.Loaded);

            var owner = Defaults<IProjectContainer>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["get_Annotations"] = _ => new Annotations(new AnnotationDataContainer()),
            });
            var project = new ProjectData(idGenerator, owner, @"C:\P\P.PrjPcb");
            project.AddSchematicIfNotExists(builder.GetSchematicData());
            return project;
        }

        [Fact]
        public void Signal_of_a_pin_takes_the_net_label_name_and_holds_pin_label_and_port()
        {
            var project = BuildProject(new SchematicFixture());
            var structure = new ProjectStructureBuilder(project.Schematics).Build(RT_Workspace.TFlattenMode.None);
            var hierarchies = HierarchyBuilder.Build(project, structure);
            var creator = new GlobalSignalsCreator(project, structure,
                ConnectionSignalUtils.CreateConnectionNameProvider(project.GetOptions()), hierarchies);

            var schematic = project.Schematics.Values.Single();
            var pin1 = schematic.GetObjects().OfType<Part>().Single().GetPins().Single(p => p.Designator == "1");
            var signal = (GlobalSignalInfo)creator.CreateSignal(pin1, HierarchyPath.Empty);

            Assert.Equal("NET1", signal.FullNameInfo.FullName);
            Assert.Equal(new[] { "1" }, signal.GetPins().Select(pin => pin.Value.Designator).ToArray());
            Assert.Contains(signal.Objects, o => o.Value is NetLabel);
            Assert.Contains(signal.Objects, o => o.Value is Port);
            Assert.Single(signal.LocalSignals);
        }

        [Fact]
        public void A_multi_part_takes_the_footprint_of_a_sub_part_that_has_one()
        {
            var project = BuildProject(new SchematicFixture());
            var slotA = project.Schematics.Values.Single().GetObjects().OfType<Part>().Single();
            var slotB = BuildProject(new SchematicFixture()).Schematics.Values.Single().GetObjects().OfType<Part>().Single();
            slotB.SetCurrentPartId(2);
            var multiPart = new MultiPartInfo(Layer3Id.Create(), null);

            multiPart.AddSubPart(new PartInfo(Layer3Id.Create(), null, string.Empty, slotA, HierarchyPath.Empty, project, false));
            multiPart.AddSubPart(new PartInfo(Layer3Id.Create(), null, "SOIC8", slotB, HierarchyPath.Empty, project, false));

            Assert.Equal("SOIC8", multiPart.Footprint);
        }

        [Fact]
        public void A_channel_set_on_a_path_appears_in_its_unique_ids_string()
        {
            var path = HierarchyPath.Empty.MoveDown(new Layer2Id("S1"), new Layer2Id("C1"), "U1");
            Assert.Equal(@"\S1", path.GetUniqueIdsPathString());

            path.SetBottomChannelValue(2);

            Assert.Equal(@"\2S1", path.GetUniqueIdsPathString());
        }
    }
}
