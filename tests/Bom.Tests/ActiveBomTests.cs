using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Validation;
using Xunit;

namespace Bom.Tests
{
    public class ActiveBomTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BomTests_" + Guid.NewGuid().ToString("N"));

        public ActiveBomTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static ActiveBomManager Manager()
        {
            var repository = new TestRepository();
            repository.Add("R1", "RES", "10k", "Resistor");
            repository.Add("U1", "MCU", "STM32", "Microcontroller");
            return new ActiveBomManager(repository);
        }

        private static IActiveBomCatalogItem Item(IActiveBomManager manager, string comment) =>
            ((IEnumerable<IActiveBomCatalogItem>)manager.Catalog.Items).Single(i => i.Comment == comment);

        private static void AddPartChoice(IActiveBomManager manager, IActiveBomCatalogItem item, string manufacturer, string mpn,
                                          string supplier, int stock, double unitPrice)
        {
            var partChoice = manager.Catalog.Factory.CreatePartChoice(BomPartChoiceType.Manual);
            partChoice.Manufacturer = manufacturer;
            partChoice.ManufacturerPartNo = mpn;
            partChoice.Supplier = supplier;
            partChoice.SupplierPartNo = supplier + "-" + mpn;
            partChoice.AvailableQuantity = stock;
            partChoice.PriceBreak.Add(manager.Catalog.Factory.CreatePriceBreak(1, unitPrice, "US"));
            item.PartChoices.Add(partChoice);
        }

        [Fact]
        public void BomDoc_saves_and_loads_items_and_ranks_are_imported_from_another_document()
        {
            var manager = Manager();
            var mcu = Item(manager, "STM32");
            mcu.LineNumber = "20";
            AddPartChoice(manager, mcu, "ST", "STM32F4", "Digi", 50, 4.5);
            var file = Path.Combine(folder, "Board.BomDoc");
            manager.SaveDocument(file);

            var loaded = Manager();
            loaded.LoadDocument(file);
            var loadedMcu = Item(loaded, "STM32");
            Assert.Equal("20", loadedMcu.LineNumber);
            Assert.Equal("STM32F4", loadedMcu.Solutions.Single().ManufacturerPartNo);

            mcu.Solutions.Single().Rank = 5;
            var ranked = Path.Combine(folder, "Ranked.BomDoc");
            manager.SaveDocument(ranked);
            Assert.True(loaded.ImportRanksFromDocument(ranked, out var solutionRanks, out _));
            Assert.Equal(1u, solutionRanks);
            Assert.Equal(5u, Item(loaded, "STM32").Solutions.Single().Rank);
        }

        [Fact]
        public void BomDoc_keeps_list_options_whose_values_hold_the_record_delimiter()
        {
            // Fault found: the lists were written unquoted inside their record and cut at the
            // first '|' when read back.
            var manager = Manager();
            manager.Options.VisibleOrder.Set("Comment=100|Description=200");
            var file = Path.Combine(folder, "Columns.BomDoc");
            manager.SaveDocument(file);

            var loaded = Manager();
            loaded.LoadDocument(file);

            Assert.Equal("Comment=100|Description=200", loaded.Options.VisibleOrder.AsString());
        }

        [Fact]
        public void Solutions_rank_user_rank_first_and_part_choices_by_risk_then_price()
        {
            var manager = Manager();
            manager.Options.SuppliersPerSolution = 2;
            var mcu = Item(manager, "STM32");
            AddPartChoice(manager, mcu, "ST", "STM32F4", "Digi", 100, 5.0);
            AddPartChoice(manager, mcu, "ST", "STM32F4", "Mouse", 100, 4.0);
            AddPartChoice(manager, mcu, "ST", "STM32F4", "Farn", 0, 1.0);
            AddPartChoice(manager, mcu, "NXP", "LPC1768", "Digi", 100, 3.0);
            mcu.Solutions.Single(s => s.Manufacturer == "NXP").Rank = 2;
            manager.UpdateSchema(forceAllConditions: true);

            var solutions = manager.GetPrioritySolutions(mcu).ToList();

            Assert.Equal(new[] { "LPC1768", "STM32F4" }, solutions.Select(s => s.Solution.ManufacturerPartNo));
            Assert.True(solutions[0].UseInBom);
            Assert.False(solutions[1].UseInBom);
            // Out of stock is a high risk and is filtered out; the cheaper in-stock supplier is the best choice.
            var st = solutions[1].PartChoices.ToList();
            Assert.Equal(new[] { "Mouse", "Digi" }, st.Select(p => p.PartChoice.Supplier));
            Assert.Equal(BomPartChoiceRiskLevel.Best, st[0].RiskLevel);
        }

        [Fact]
        public void Priority_solution_is_found_in_the_list_of_solutions()
        {
            var manager = Manager();
            var mcu = Item(manager, "STM32");
            AddPartChoice(manager, mcu, "ST", "STM32F4", "Digi", 100, 5.0);

            var solutions = manager.GetPrioritySolutions(mcu).ToList();

            Assert.Equal(0, solutions.IndexOf(solutions[0]));
        }

        [Fact]
        public void Checks_report_duplicate_line_numbers_and_designators()
        {
            var repository = new TestRepository();
            repository.Add("R1", "RES", "10k", "Resistor");
            repository.Add("R1", "CAP", "100n", "Capacitor");
            var manager = new ActiveBomManager(repository);
            manager.Options.ViewMode = ActiveBomViewMode.Full;
            foreach (var item in (IEnumerable<IActiveBomCatalogItem>)manager.Catalog.Items)
                item.LineNumber = "10";
            manager.UpdateSchema();

            var issues = manager.GetIssues().All;

            Assert.Equal(2, issues.Count(i => i.Description == "Line number '10' is duplicate"));
            Assert.Equal(2, issues.Count(i => i.Description == "Designator 'R1' is duplicate" && i.Level == IssueLevel.Error));
            Assert.Equal(IssueLevel.FatalError, issues.First(i => i.Check.Id == "DuplicateLineNumber").Level);
        }
    
        [Fact]
        public void Version1_document_star_ranks_become_solution_ranks_and_pinned_priorities()
        {
            var file = Path.Combine(folder, "Old.BomDoc");
            File.WriteAllLines(file, new[]
            {
                "|RECORD=BOM|VERSION=1.00",
                "|RECORD=CatalogItem|ITEMTYPE=Custom|UNIQUEID=X1|DESIGNITEMID=Widget",
                "|RECORD=PartChoice|MANUFACTURER=ACME|MANUFACTURERPARTNO=W-1|SUPPLIER=Digi|SUPPLIERPARTNO=D1|RANK=1",
                "|RECORD=PartChoice|MANUFACTURER=ACME|MANUFACTURERPARTNO=W-1|SUPPLIER=Mouse|SUPPLIERPARTNO=M1|RANK=2"
            });
            var manager = Manager();

            manager.LoadDocument(file);

            var widget = manager.Catalog.Items.Find("X1");
            Assert.Equal(4u, widget.Solutions.Single().Rank);
            var pinned = ((IEnumerable<IActiveBomPartChoice>)widget.PartChoices).OrderBy(p => p.Priority).ToList();
            Assert.All(pinned, p => Assert.True(p.Pinned));
            Assert.Equal(new[] { "Digi", "Mouse" }, pinned.Select(p => p.Supplier));
        }

        [Fact]
        public void Grouped_line_writes_consecutive_designators_as_ranges()
        {
            var repository = new TestRepository();
            foreach (var designator in new[] { "R3", "R1", "R2", "R5" })
                repository.Add(designator, "RES", "10k", "Resistor");
            var manager = new ActiveBomManager(repository);
            manager.Options.DesignatorGrouping = DesignatorGroupingType.ConsecutiveRanges;

            Assert.Equal("R1-3, R5", manager.Schema.Components.Single().Parameters.StrValue["Designator"]);
        }
}
}
