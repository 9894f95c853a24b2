using System.Linq;
using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Interfaces.Design;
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
    }
}
