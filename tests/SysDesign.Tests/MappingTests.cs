using AutoMapper;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Xunit;

namespace SysDesign.Tests
{
    public class MappingTests
    {
        public class Saved { public int? Count { get; set; } public string Name { get; set; } }

        public class Live { public int Count { get; set; } public string Name { get; set; } }

        // Loading saved data onto live objects: a missing value-type member keeps the live value,
        // reference members still map (to null).
        [Fact]
        public void IgnoreAllNullStructure_KeepsValueMembersOnNull_MapsReferenceMembers()
        {
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<Saved, Live>().IgnoreAllNullStructure()).CreateMapper();
            var live = new Live { Count = 5, Name = "old" };

            mapper.Map(new Saved { Count = null, Name = null }, live);
            Assert.Equal(5, live.Count);
            Assert.Null(live.Name);

            mapper.Map(new Saved { Count = 7, Name = "new" }, live);
            Assert.Equal(7, live.Count);
            Assert.Equal("new", live.Name);
        }

        // Connection dialog: a wire's net name may be edited only while neither end pin has an external net name.
        [Fact]
        public void CanEditWireNetName_OnlyWhenNeitherPinHasAnExternalNet()
        {
            var first = new Pin(1);
            var last = new Pin(2);
            var wrapper = new PhysicalConnectionWrapper(new PinToPinConnection(3) { PinPair = new PinPair(4) { Pin1 = first, Pin2 = last } }, null, null);
            var resolver = new CanEditWireNetNameResolver();

            Assert.Equal(true, resolver.Resolve(new ResolutionResult(wrapper, "CanEditNet", null)).Value);

            first.AddItem(new Parameter(5, "ExternalNetName", "GND"));
            Assert.Equal(false, resolver.Resolve(new ResolutionResult(wrapper, "CanEditNet", null)).Value);
        }
    }
}
