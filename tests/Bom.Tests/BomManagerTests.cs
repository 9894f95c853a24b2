using System;
using System.ComponentModel;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Transforms;
using Xunit;

namespace Bom.Tests
{
    public class BomManagerTests
    {
        private static TestRepository Design()
        {
            var repository = new TestRepository();
            repository.Add("R2", "RES", "10k", "Resistor");
            repository.Add("R10", "RES", "10k", "Resistor");
            repository.Add("C1", "CAP", "100n", "Capacitor");
            return repository;
        }

        [Fact]
        public void Schema_groups_equal_parts_and_filter_sort_totals_transforms_apply()
        {
            var manager = new BomManager(Design());

            var lines = manager.Schema.Components;
            Assert.Equal(2, lines.Count);
            var resistors = lines.Single(c => c.Parameters.StrValue["Comment"] == "10k");
            Assert.True(resistors.IsGroup());
            Assert.Equal(2, resistors.Quantity);

            manager.Options.Filter = "[Comment] = '100n'";
            var filtered = manager.Schema.Components.Single();
            Assert.Equal("C1", filtered.Parameters.StrValue["Designator"]);

            manager.Options.Filter = "";
            var sorted = SortTransform.Parameters(new[] { Tuple.Create("Comment", ListSortDirection.Descending) })
                                      .TransformSchema(manager.Schema);
            Assert.Equal(new[] { "100n", "10k" }, sorted.Components.Select(c => c.Parameters.StrValue["Comment"]));
            TotalsTransform.Default.TransformSchema(sorted);
            Assert.Equal(3, sorted.Totals.IntValue["TotalQuantity"]);
        }

        [Fact]
        public void Grouped_designators_sort_naturally()
        {
            var manager = new BomManager(Design());

            var resistors = manager.Schema.Components.Single(c => c.IsGroup()).AsGroup();

            // The group keeps its members in natural designator order: R2 before R10.
            Assert.Equal(new[] { "R2", "R10" }, resistors.Components.Select(c => c.Parameters.StrValue["Designator"]));
        }
    }
}
