using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Xunit;

namespace SysDesign.Tests
{
    // The document model itself holds WPF types (colours, geometry) that do not load under Mono; its logical
    // model (modules, entries, connections) does.
    public class LogicalDocumentTests
    {
        // Adding modules: a module added to the logical document is listed and found by its id until removed.
        [Fact]
        public void AddModule_ListsAndRegistersIt_RemoveTakesItOut()
        {
            var document = new LogicalDocument(0);
            var module = new Module(document.GenObjectId()) { Designator = "M1" };

            document.AddItem(module);
            Assert.Same(module, document.Modules.Single());
            Assert.Same(module, document.FindItemById(module.Id));

            document.RemoveItem(module);
            Assert.Empty(document.Modules);
            Assert.Null(document.FindItemById(module.Id));
        }

        [Fact]
        public void SetMaxObjectId_ContinuesAfterTheHighestRegisteredId()
        {
            var document = new LogicalDocument(0);
            document.AddItem(new Module(12));
            document.AddItem(new Module(3));

            document.SetMaxObjectId();

            Assert.Equal(13, document.GenObjectId());
        }
    }
}
