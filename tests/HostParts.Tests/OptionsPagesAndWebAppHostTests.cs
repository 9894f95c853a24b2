using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.Views;
using Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults;
using Xunit;

namespace HostParts.Tests
{
    /// <summary>
    /// 040's primitive defaults pages (their property hiding and state adapters) and 157's browser
    /// scene run by the host stand-in.
    /// </summary>
    public class OptionsPagesAndWebAppHostTests
    {
        [Fact]
        public void SchDefPrimitivesPage_HidesPlacementPropertiesButKeepsTheBusEntryCoordinates()
        {
            // The provider OptionsPagesFactory registers for ("SCH", "DefPrimitives"); its behaviors
            // are added to each primitive's view model before the page shows it.
            var provider = new PrimitiveDefaultsOptionsSCHProvider();
            var component = new SchPrimitiveViewModel { Title = PrimitiveDefaultsOptionsSCHProvider.Part };
            var busEntry = new SchPrimitiveViewModel { Title = PrimitiveDefaultsOptionsSCHProvider.BusEntry };
            foreach (var viewModel in new[] { component, busEntry })
            {
                foreach (var behavior in provider.GetBehaviors(viewModel))
                {
                    viewModel.AddBehavior(behavior);
                }
            }

            Assert.Equal(new[] { "Color" }, component.GetPropertyList().Select(p => p.Name));
            Assert.Equal(new[] { "X", "Y", "IsMirrored", "Color" }, busEntry.GetPropertyList().Select(p => p.Name));
        }

        [Fact]
        public void StateAdapter_MovesValuesOnlyForTheViewModelOfItsPrimitive()
        {
            var stored = new Dictionary<string, object> { { "Designator", true } };
            var adapter = new StoredStateAdapter(stored);
            var designator = new PrimitiveViewModel { Title = "Designator" };
            var comment = new PrimitiveViewModel { Title = "Comment" };

            adapter.SetInitialState(designator);
            adapter.SetInitialState(comment);
            Assert.True(designator.OverrideLibraryPrimitive);
            Assert.False(comment.OverrideLibraryPrimitive);

            designator.OverrideLibraryPrimitive = false;
            comment.OverrideLibraryPrimitive = true;
            adapter.ApplyChanges(designator);
            adapter.ApplyChanges(comment);
            Assert.Equal(false, stored["Designator"]);
            Assert.False(stored.ContainsKey("Comment"));
        }

        [Fact]
        public void WebAppHost_OpenScene_ResolvesARelativeDestinationAgainstTheBaseAddress()
        {
            var output = new StringWriter();
            var exitCode = Melnotro.HostStandIn.Program.Run(new[]
            {
                "Melnotro.WebAppHost.dll", "WebAppHost", "OpenScene",
                "Scene=scene://help/|BaseAddress=http://www.127.0.0.1:8080/app/|Url=docs/index.html", "--exit"
            }, output);

            Assert.Equal(0, exitCode);
            // The browser went to the base address; the host sees the scene address and a caption
            // relative to the base address.
            Assert.Contains("|Address=scene://help/docs/index.html|Caption=docs/index.html", output.ToString());
        }

        private class SchPrimitiveViewModel : BaseViewModel
        {
            public int X { get; set; }
            public int Y { get; set; }
            public bool IsMirrored { get; set; }
            public int Color { get; set; }
        }

        private class PrimitiveViewModel : BaseViewModel
        {
            public bool OverrideLibraryPrimitive { get; set; }
        }

        private class StoredStateAdapter : PrimitiveDefaultsStateAdapter<object>
        {
            private readonly Dictionary<string, object> values;

            public StoredStateAdapter(Dictionary<string, object> values) : base("Test")
            {
                // The descriptions are read in the base constructor, but their functions run later.
                this.values = values;
            }

            protected override IEnumerable<PrimitiveDefaultsStateDescription> GetStateDescriptions()
            {
                yield return new PrimitiveDefaultsStateDescription("Designator", "OverrideLibraryPrimitive",
                    () => values["Designator"], value => values["Designator"] = value);
            }
        }
    }
}
