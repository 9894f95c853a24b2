using System.IO;
using System.Linq;
using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.Interfaces.Design;
using RT_SchDataModel;
using Rt_Schematic;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// The connectivity model (044) built from the in-memory sheet: parts with pins, wires joined
    /// into nets, labels and ports on those nets.
    /// </summary>
    public class ConnectivityTests
    {
        static ConnectivityTests()
        {
            // The engine's entry: its static constructor sets up logging and the model container.
            new SchDataModelFactory().CreateDataModel();
        }

        private static SchematicData Build(SchematicFixture fixture)
        {
            var idGenerator = new IdGenerator();
            fixture.Sheet.SetUniqueId(idGenerator.GenerateUniqueId());
            return SchematicBuilder.Build(@"C:\P\Sheet1.SchDoc", fixture.Sheet, idGenerator, SchematicDataState.Loaded).GetSchematicData();
        }

        private static void Delete(SchematicBuilder builder, Layer2Id id)
        {
            var modelBuilder = builder.GetModelBuilder();
            modelBuilder.StartTransaction();
            modelBuilder.RemoveObject(id);
            modelBuilder.FinishTransaction();
        }

        [Fact]
        public void Pin_wire_label_and_port_end_up_on_one_net()
        {
            var fixture = new SchematicFixture();
            // A horizontal port; the model places its two ends along its width.
            fixture.Port.SetStyle(Rt_Schematic.TPortArrowStyle.eLeft);
            // The pins belong to part 1 of the component, the part it shows.
            fixture.Part.SetCurrentPartID(1);
            fixture.Pin1.SetOwnerPartId(1);
            fixture.Pin2.SetOwnerPartId(1);
            var schematic = Build(fixture);

            var part = schematic.GetObjects().OfType<Part>().Single();
            var pin1 = part.GetPins().Single(p => p.Designator == "1");
            var link = schematic.GetConnectionLink(pin1.GetConnectionId());

            Assert.NotNull(link);
            Assert.Equal(new[] { "NET1" }, link.GetNetLabels(schematic).Select(label => label.Text).ToArray());
            var port = schematic.GetObjects().OfType<Port>().Single();
            Assert.Contains(link.GetConnectedPins(schematic), pin => pin.Id == port.GetPin1().Id || pin.Id == port.GetPin2().Id);
            Assert.True(part.GetPins().Single(p => p.Designator == "2").GetConnectionId().Equals(Layer2Id.Empty));
        }

        [Fact]
        public void A_point_off_a_falling_segment_is_projected_onto_that_segment()
        {
            // The segment (0,0)-(-2,2) lies on y = -x; the foot of the perpendicular from (2,0) is (1,-1).
            var nearest = MathematicalOperations.CalculateNearestPointBeingPartOfLine(new Point(2, 0), new Point(0, 0), new Point(-2, 2));

            Assert.Equal(new Point(1, -1), nearest);
        }

        [Fact]
        public void Special_strings_are_read_from_the_file_beside_the_project()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, ".SpecialStrings"), "{\"Parameters\":{\"Application_BuildNumber\":\"21.3\"}}");
                var resolver = new ProjectSpecialStringResolver(Path.Combine(folder, "Demo.PrjPcb"));

                Assert.True(resolver.TryGet("Application_BuildNumber", out string value));
                Assert.Equal("21.3", value);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void A_bus_label_stays_known_to_the_project_when_another_bus_label_of_its_sheet_is_deleted()
        {
            var fixture = new SchematicFixture();
            foreach (var (text, y) in new[] { ("D[0..3]", 7), ("E[0..3]", 8) })
            {
                var label = (ISchDataNetLabel)SchDataModel.Instance.CreateDataModelObject(null, TObjectId.eNetLabel);
                label.SetText(text);
                label.SetLocation(SchematicFixture.Loc(8, y));
                fixture.Sheet.AddEx(label);
            }
            var project = SignalsTests.BuildProject(fixture, out SchematicBuilder builder);
            var busE = builder.GetSchematicData().GetObjects().OfType<NetLabel>().Single(label => label.Text == "E[0..3]");

            Delete(builder, busE.Id);

            Assert.Equal(new[] { "D[0..3]" }, project.ObjectsCollector.GetBusLabelOccurrences("D").ToArray());
        }

        [Fact]
        public void A_bus_prefix_is_dropped_when_its_last_port_is_deleted_whatever_the_case_of_its_name()
        {
            var fixture = new SchematicFixture();
            foreach (var (name, y) in new[] { ("D[0..3]", 7), ("d[0..3]", 9) })
            {
                var port = (ISchDataPort)SchDataModel.Instance.CreateDataModelObject(null, TObjectId.ePort);
                port.SetName(name);
                port.SetStyle(TPortArrowStyle.eLeft);
                ((Melnotro.Sch.DataModel.Objects.SchDataPort)port).SetWidth(3 * SchematicFixture.Grid);
                ((Melnotro.Sch.DataModel.Objects.SchDataPort)port).SetHeight(SchematicFixture.Grid);
                port.SetLocation(SchematicFixture.Loc(8, y));
                fixture.Sheet.AddEx(port);
            }
            var project = SignalsTests.BuildProject(fixture, out SchematicBuilder builder);
            var ports = builder.GetSchematicData().GetObjects().OfType<Port>().ToList();

            Delete(builder, ports.Single(port => port.GetName() == "D[0..3]").Id);
            Delete(builder, ports.Single(port => port.GetName() == "d[0..3]").Id);

            Assert.Empty(project.ObjectsCollector.GetPortsNamesByBusPrefix("D", _ => true, string.Empty));
        }
    }
}
