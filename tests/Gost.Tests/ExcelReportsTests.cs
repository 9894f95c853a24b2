using System;
using System.IO;
using System.Linq;
using ConstantSpace;
using ExcelSpace;
using FileWriterSpace;
using NPOI.HSSF.UserModel;
using SpaceXML;
using SpisokSpace;
using Xunit;

namespace Gost.Tests
{
    /// <summary>
    /// GOST documents (086) from variant rows, through the report XML (115 writes it, ReaderXML reads
    /// it back) and the sorting of 150, as the Reports.* classes run them; each workbook is read back
    /// with NPOI. Reports.* themselves show errors in a WPF message box and so do not run under Mono.
    /// One class: the writers share static numbering state and the extracted templates.
    /// </summary>
    [Collection("GOST documents")]
    public class ExcelReportsTests
    {
        private static string[] Row(string designator, string name, string section, string fitted = "1")
        {
            var row = Enumerable.Repeat("", XMLConstants.tags_attributes.Length).ToArray();
            row[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")] = designator;
            row[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")] = designator;
            row[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")] = name;
            row[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")] = fitted;
            row[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")] = section;
            return row;
        }

        private static Variant Variant(string name, params string[][] rows)
        {
            return new Variant(name, rows.ToList(), new[,] { { "Обозначение", "АБВГ.123" }, { "Наименование", "Плата" } });
        }

        private static string Project()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gost_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "board.PrjPcb");
        }

        private static ReaderXML Report(string project, params Variant[] variants)
        {
            return new ReaderXML(new XMLWriter(variants, project).DocumentXML);
        }

        private static HSSFWorkbook Open(string path)
        {
            using (var stream = File.OpenRead(path)) return new HSSFWorkbook(stream);
        }

        private static string Cell(HSSFWorkbook book, int sheet, int row, int column)
        {
            return book.GetSheetAt(sheet).GetRow(row).GetCell(column).ToString();
        }

        private static ExcelSpecification Specification(string project, ReaderXML reader)
        {
            Constants.position = 0;
            var specification = reader.VariantsEM[0].elements.Count > 0
                ? new[] { new SP(reader.Variants), new SP(reader.VariantsEM) }
                : new[] { new SP(reader.Variants) };
            return new ExcelSpecification(project, specification, reader.Variants[0].Properties);
        }

        [Fact]
        public void Perechen_ListsDeviceSectionsWithJoinedDesignators()
        {
            string project = Project();
            var reader = Report(project, Variant("V1", Row("R2", "Р1-12 10 кОм", "Прочие изделия"), Row("C1", "К10-17 0,1 мкФ", "Прочие изделия"), Row("R1", "Р1-12 10 кОм", "Прочие изделия")));

            var perechen = new ExcelPerechen(project, new PerechenRoot(reader.Variants).razdels, reader.Variants[0].Properties);

            Assert.Equal(Path.ChangeExtension(project, null) + "_ПЭ3.xls", perechen.ExcelPath);
            var book = Open(perechen.ExcelPath);
            Assert.Equal(1, book.NumberOfSheets);
            Assert.Equal("Резисторы", Cell(book, 0, 6, 6));
            Assert.Equal(new[] { "R1,R2", "Р1-12 10 кОм", "2" }, new[] { Cell(book, 0, 8, 3), Cell(book, 0, 8, 6), Cell(book, 0, 8, 11) });
            Assert.Equal("ПЭ3", book.DocumentSummaryInformation.CustomProperties["Код_документа"]);
        }

        [Fact]
        public void ChangeRecordOfAllSheetsWithoutADate_IsStillWritten()
        {
            string project = Project();
            var properties = new[,] { { "Обозначение", "АБВГ.123" }, { "Указания_изменение_ПЭ3", "Все" }, { "Указания_изменение_СП", "Все" } };
            var reader = Report(project, new Variant("V1", new[] { Row("R1", "Р1-12 10 кОм", "Прочие изделия") }.ToList(), properties));

            Assert.True(File.Exists(new ExcelPerechen(project, new PerechenRoot(reader.Variants).razdels, reader.Variants[0].Properties).ExcelPath));
            Assert.True(File.Exists(Specification(project, reader).ExcelPath));
        }

        [Fact]
        public void Vedomost_NumbersPurchasedItemsWithTheirCount()
        {
            string project = Project();
            var reader = Report(project, Variant("V1", Row("R1", "Р1-12 10 кОм", "Прочие изделия"), Row("R2", "Р1-12 10 кОм", "Прочие изделия"), Row("", "Припой ПОС-61", "Материалы")));

            var vedomost = new VedomostX(reader.Variants, project);

            var book = Open(vedomost.FilePath);
            Assert.Equal("Резисторы", Cell(book, 0, 4, 4));
            Assert.Equal(new[] { "1", "Р1-12 10 кОм", "2" }, new[] { Cell(book, 0, 5, 3), Cell(book, 0, 5, 4), Cell(book, 0, 5, 18) });
            Assert.Equal("", Cell(book, 0, 8, 4));
            Assert.Equal("АБВГ.123ВП", book.DocumentSummaryInformation.CustomProperties["Обозначение"]);
        }

        [Fact]
        public void Specification_WritesSectionsWithPositionsAndDesignatorNotes()
        {
            string project = Project();
            var reader = Report(project, Variant("V1", Row("R1", "Р1-12 10 кОм", "Прочие изделия"), Row("R2", "Р1-12 10 кОм", "Прочие изделия"), Row("", "Припой ПОС-61", "Материалы")));

            var specification = Specification(project, reader);

            var book = Open(specification.ExcelPath);
            Assert.Equal(new[] { "1", "Р1-12 10 кОм", "2", "R1, R2" }, new[] { Cell(book, 0, 5, 6), Cell(book, 0, 5, 13), Cell(book, 0, 5, 19), Cell(book, 0, 5, 20) });
            Assert.Equal("Материалы", Cell(book, 0, 7, 13));
            Assert.Equal(new[] { "2", "Припой ПОС-61" }, new[] { Cell(book, 0, 9, 6), Cell(book, 0, 9, 13) });
            Assert.Equal("Спецификация", book.DocumentSummaryInformation.CustomProperties["Вид_документа"]);
        }

        [Fact]
        public void Specification_PutsElectricalAssemblyItemsOnTheirOwnPage()
        {
            string project = Project();
            var reader = Report(project, Variant("V1", Row("R1", "Р1-12 10 кОм", "Прочие изделия"), Row("X1", "Вилка PLS-10", "Прочие изделия ЭМ")));

            var book = Open(Specification(project, reader).ExcelPath);

            Assert.Equal(2, book.NumberOfSheets);
            Assert.Equal("Устанавливают при электромонтаже", Cell(book, 1, 2, 8));
            Assert.Contains(Enumerable.Range(2, 10), r => Cell(book, 1, r, 13) == "Вилка PLS-10");
            Assert.DoesNotContain(Enumerable.Range(2, 20), r => Cell(book, 0, r, 13) == "Вилка PLS-10");
        }

        [Fact]
        public void GroupVedomost_CountsEachVariantAndMarksUnfittedWithX()
        {
            string project = Project();
            var reader = Report(project,
                Variant("V1", Row("R1", "Р1-12 10 кОм", "Прочие изделия"), Row("C1", "К10-17 0,1 мкФ", "Прочие изделия")),
                Variant("V2", Row("R1", "Р1-12 10 кОм", "Прочие изделия"), Row("C1", "К10-17 0,1 мкФ", "Прочие изделия", "0")));

            var book = Open(new VedomostX(reader.Variants, project).FilePath);

            Assert.Equal(new[] { "V1", "V2" }, new[] { Cell(book, 0, 1, 18), Cell(book, 0, 1, 20) });
            Assert.Equal(new[] { "К10-17 0,1 мкФ", "1", "x" }, new[] { Cell(book, 0, 5, 4), Cell(book, 0, 5, 18), Cell(book, 0, 5, 20) });
        }
    }
}
