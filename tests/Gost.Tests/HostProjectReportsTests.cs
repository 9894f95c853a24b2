using System;
using System.IO;
using System.Linq;
using ConstantSpace;
using ExcelSpace;
using FileWriterSpace;
using MelnotroBomSpace;
using Melnotro.HostStandIn;
using NPOI.HSSF.UserModel;
using SpaceXML;
using SpisokSpace;
using Xunit;

namespace Gost.Tests
{
    /// <summary>
    /// The GOST documents of a project the host stand-in holds (a sheet of components with their
    /// parameters, a board with their placements), read by 127's project reader and written as
    /// the Reports.* classes do (those show errors in a WPF message box and do not load under Mono).
    /// </summary>
    [Collection("GOST documents")]
    public class HostProjectReportsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "GostHost_" + Guid.NewGuid().ToString("N"));
        private readonly string project;

        public HostProjectReportsTests()
        {
            Directory.CreateDirectory(folder);
            project = Path.Combine(folder, "Board.PrjPcb");
            File.WriteAllText(project, "[Document1]\nDocumentPath=Sheet1.SchDoc\n[Document2]\nDocumentPath=Board.PcbDoc\n");
            File.WriteAllText(Path.Combine(folder, "Sheet1.SchDoc"),
                "[R2]\nPart Number=Р1-12 10 кОм\n[R1]\nPart Number=Р1-12 10 кОм\n[C1]\nPart Number=К10-17 0,1 мкФ\n");
            File.WriteAllText(Path.Combine(folder, "Board.PcbDoc"), "[R1]\nX=10\nY=5\n[R2]\nX=20\nY=5\nLayer=Bottom\n[C1]\nX=30\nY=5\n");
            var client = new HostClient(new IniFile(null), new StringWriter());
            client.Workspace.AddProject(project);
            DXP.GlobalVars.Client = client;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private ReaderXML Read()
        {
            var source = new PCB_Project();
            Assert.True(source.AllRight);
            return new ReaderXML(new XMLWriter(source.Variants, source.ProjectPath).DocumentXML);
        }

        private static HSSFWorkbook Open(string path)
        {
            using (var stream = File.OpenRead(path)) return new HSSFWorkbook(stream);
        }

        private static string Cell(HSSFWorkbook book, int row, int column)
        {
            return book.GetSheetAt(0).GetRow(row).GetCell(column).ToString();
        }

        [Fact]
        public void Parts_list_of_a_host_project_joins_the_designators_of_equal_parts()
        {
            var reader = Read();

            var perechen = new ExcelPerechen(project, new PerechenRoot(reader.Variants).razdels, reader.Variants[0].Properties);

            Assert.Equal(Path.Combine(folder, "Board_ПЭ3.xls"), perechen.ExcelPath);
            var book = Open(perechen.ExcelPath);
            Assert.Equal(new[] { "R1,R2", "Р1-12 10 кОм", "2" }, new[] { Cell(book, 8, 3), Cell(book, 8, 6), Cell(book, 8, 11) });
        }

        [Fact]
        public void Purchased_items_of_a_host_project_count_each_part()
        {
            var reader = Read();

            var book = Open(new VedomostX(reader.Variants, project).FilePath);

            Assert.Contains(Enumerable.Range(4, 6), r => Cell(book, r, 4) == "Р1-12 10 кОм" && Cell(book, r, 18) == "2");
        }

        [Fact]
        public void Specification_of_a_host_project_lists_the_board_and_the_parts_with_designators()
        {
            var reader = Read();
            Constants.position = 0;

            var book = Open(new ExcelSpecification(project, new[] { new SP(reader.Variants) }, reader.Variants[0].Properties).ExcelPath);

            Assert.Contains(Enumerable.Range(2, 20), r => Cell(book, r, 13) == "Плата печатная");
            Assert.Contains(Enumerable.Range(2, 20), r => Cell(book, r, 13) == "Р1-12 10 кОм" && Cell(book, r, 20) == "R1, R2");
        }
    }
}
