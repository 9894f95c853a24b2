using System;
using System.Collections.Generic;
using System.Linq;
using ConstantSpace;
using SpisokSpace;
using Xunit;

namespace Scaffold.Tests
{
    /// <summary>
    /// GOST BOM family: comparers and constants (063), list sorting and grouping (150), XML writer (115).
    /// </summary>
    public class GostBomTests
    {
        internal static string[] Row(string designator, string name, string section = "Прочие изделия")
        {
            var row = Enumerable.Repeat("", XMLConstants.tags_attributes.Length).ToArray();
            row[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")] = designator;
            row[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.DM_PD)] = designator;
            row[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.NOMEN)] = name;
            row[Array.IndexOf(XMLConstants.tags_attributes, XMLConstants.FITTED)] = "1";
            row[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")] = section;
            return row;
        }

        private static string Cell(string[] row, string tag) => row[Array.IndexOf(XMLConstants.tags_attributes, tag)];

        [Fact]
        public void SortObozn_OrdersDesignatorsByNumber()
        {
            var designators = new[] { "R10", "R2", "R1" };
            Array.Sort(designators, new Comparers.SortObozn());
            Assert.Equal(new[] { "R1", "R2", "R10" }, designators);
        }

        [Fact]
        public void ComponentRepeat_DropsRowsEqualOnChosenColumns()
        {
            var rows = new List<string[]> { new[] { "Вода", "1" }, new[] { "Вода", "2" }, new[] { "Медь", "1" } };
            var distinct = rows.Distinct(new Comparers.Component_Repeat(new[] { 0 })).ToList();
            Assert.Equal(new[] { "Вода", "Медь" }, distinct.Select(r => r[0]));
        }

        [Fact]
        public void Cxlop_MergesEqualPartsIntoOneRowWithDesignatorRange()
        {
            var rows = new List<string[]> { Row("C3", "К10-17 0,1 мкФ"), Row("C1", "К10-17 0,1 мкФ"), Row("C2", "К10-17 0,1 мкФ") };
            var merged = Constants.cxlop(rows);
            Assert.Single(merged);
            Assert.Equal("C1-C3", Cell(merged[0], XMLConstants.DM_PD));
            Assert.Equal("3", Cell(merged[0], "Количество"));
        }

        [Fact]
        public void Cxlop_KeepsMergedRowsWhenALaterRowAlreadyHasAQuantity()
        {
            var counted = Row("R1", "Р1-12 10 кОм");
            counted[Array.IndexOf(XMLConstants.tags_attributes, "Количество")] = "2";
            var merged = Constants.cxlop(new List<string[]> { Row("C1", "К10-17 0,1 мкФ"), counted });
            Assert.Equal(new[] { "C1", "R1" }, merged.Select(r => Cell(r, XMLConstants.DM_PD)));
        }

        [Fact]
        public void SortArray_OrdersRowsEqualInEveryKeyColumn()
        {
            var rows = new List<string[]> { new[] { "Вода", "2" }, new[] { "Вода", "1" } };
            rows.Sort(new Comparers.SortArray(new[] { 0 }));
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r[1]));
        }

        [Fact]
        public void PerechenRoot_GroupsPartsIntoDeviceSectionsInDesignatorOrder()
        {
            var rows = new List<string[]> { Row("R2", "Р1-12 10 кОм"), Row("C1", "К10-17 0,1 мкФ"), Row("R1", "Р1-12 10 кОм") };
            var variant = new Variant("V1", rows, new string[0, 2]);

            var root = new PerechenRoot(new Spisok[] { variant });

            var sections = root.razdels[0].razdels;
            Assert.Equal(new[] { "Конденсаторы", "Резисторы" }, sections.Select(s => s.Name));
            var resistors = sections[1].elements;
            Assert.Single(resistors);
            Assert.Equal("R1,R2", Cell(resistors[0], XMLConstants.DM_PD));
            Assert.Equal("2", Cell(resistors[0], "Количество"));
        }

        [Fact]
        public void SP_SplitsSpecificationIntoSections()
        {
            var rows = new List<string[]> { Row("R1", "Р1-12 10 кОм"), Row("", "Припой ПОС-61", "Материалы") };
            var variant = new Variant("V1", rows, new string[0, 2]);

            var specification = new SP(new[] { variant });

            var configuration = specification.razdels[0];
            Assert.Equal("Конфигурация по умолчанию", configuration.Name);
            var materials = configuration.razdels.Single(s => s.Name == "Материалы");
            Assert.Equal("Припой ПОС-61", Cell(materials.elements.Single(), XMLConstants.NOMEN));
        }

        [Fact]
        public void SP_SumsMaterialsInTheirOwnUnitsAndListsStandardPartsWithoutANumber()
        {
            string[] Material(string name, string quantity, string unit)
            {
                var row = Row("", name, "Материалы");
                row[Array.IndexOf(XMLConstants.tags_attributes, "Количество")] = quantity;
                row[Array.IndexOf(XMLConstants.tags_attributes, "Примечание")] = unit;
                return row;
            }
            var rows = new List<string[]>
            {
                Material("Клей ВК-9", "1", "л"), Material("Клей ВК-9", "1", "л"), Material("Лента ЛТ-19", "3", "м2"),
                Row("", "Винт М3х8 ГОСТ", "Стандартные изделия"), Row("", "Винт М3х6 ГОСТ 17473-80", "Стандартные изделия"),
            };

            var configuration = new SP(new[] { new Variant("V1", rows, new string[0, 2]) }).razdels[0];

            var materials = configuration.razdels.Single(s => s.Name == "Материалы").elements;
            Assert.Equal(new[] { ("Клей ВК-9", "0,002", "м3"), ("Лента ЛТ-19", "3", "м2") },
                materials.Select(r => (Cell(r, XMLConstants.NOMEN), Cell(r, "Количество"), Cell(r, "Примечание"))));
            var standard = configuration.razdels.Single(s => s.Name == "Стандартные изделия").razdels.SelectMany(g => g.elements);
            Assert.Equal(new[] { "Винт М3х6 ГОСТ 17473-80", "Винт М3х8 ГОСТ" }, standard.Select(r => Cell(r, XMLConstants.NOMEN)).OrderBy(n => n));
        }

        [Fact]
        public void XMLWriter_WritesVariantsAsConfigurations()
        {
            var material = Row("", "Припой ПОС-61", "Материалы");
            material[Array.IndexOf(XMLConstants.tags_attributes, "Ед.изм.")] = "кг";
            var variant = new Variant("V1", new List<string[]> { Row("R1", "Р1-12 10 кОм"), material }, new[,] { { "Обозначение", "АБВГ.123" } });

            var writer = new FileWriterSpace.XMLWriter(new[] { variant }, "/tmp/board.PrjPcb");

            Assert.EndsWith("board.xml", writer.OutFile);
            var configuration = writer.DocumentXML.SelectSingleNode("/xml/transactions/transaction/document/configuration[@name='V1']");
            Assert.Equal("АБВГ.123", configuration.SelectSingleNode("attribute[@name='Обозначение']/@value").Value);
            Assert.NotNull(configuration.SelectSingleNode("references/document[@AD_ID='R1']/configuration/attribute[@name='DM_PhysicalDesignator'][@value='R1']"));
            Assert.Equal("кг", configuration.SelectSingleNode("references/document[2]/configuration/attribute[@name='Примечание']/@value").Value);
        }
    }
}
