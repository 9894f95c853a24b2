using AutoMapper;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping;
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
    }
}
