using System;
using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Developer;
using MELMELIA.XJEase;
using Xunit;

namespace MelXjease.Tests
{
    public class ProjectFileTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melxjd-" + Guid.NewGuid().ToString("N"));
        private readonly string m_oldDir = Environment.CurrentDirectory;

        public ProjectFileTests()
        {
            Directory.CreateDirectory(m_dir);
            File.WriteAllText(Path.Combine(m_dir, "board.net"),
                "(export (version D)\n  (components\n    (comp (ref R1) (value 10k) (libsource (lib Device) (part R))))\n" +
                "  (nets\n    (net (code 1) (name VCC) (node (ref R1) (pin 1)))\n    (net (code 2) (name GND) (node (ref R1) (pin 2)))))\n");
            File.WriteAllText(Path.Combine(m_dir, "bom.csv"), "Ref;Part\nR1;10k\n");
            Environment.CurrentDirectory = m_dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_oldDir;
            Directory.Delete(m_dir, true);
        }

        private static Board AddBoard(Project project, BaseIoContext io)
        {
            var board = new Board("Main", io, new Netlist(io.CreateFile("board.net", MelmeliaFileType.Netlist)));
            Assert.Null(project.AddBoard(board));
            return board;
        }

        [Fact]
        public void ABoardsBomSettingsAreSavedInTheDeveloperProjectAndRestoredWhenItIsOpened()
        {
            var io = new BaseIoContext(m_dir);
            string xjdPath = Path.Combine(m_dir, "test.xjd");
            BomParameters saved;
            using (var project = new Project(io, "test.xjp"))
            {
                Board board = AddBoard(project, io);
                board.Description = "main board";
                board.BomInfo.BomType = BomFileType.Delimited;
                board.BomInfo.ColumnDelimiters = new[] { ';' };
                board.BomInfo.StartLine = 2;
                board.BomInfo.SetParameters(new BomSource(io.CreateFile("bom.csv", MelmeliaFileType.Bom), BomSourceType.BomFile, false),
                    new[] { new BomFieldParameter(BomField.Description, "2") });
                saved = board.BomInfo.Clone();

                var xjd = new MelmeliaProject(xjdPath) { PreamblePath = "test.xjp" };
                xjd.WriteBack(project);
                xjd.Write(xjdPath);
            }

            // Opening: the circuit file gives the board, the developer project its BOM settings.
            using (var project = new Project(io, "test.xjp"))
            {
                Board board = AddBoard(project, io);
                MelmeliaProject.Read(xjdPath).ReconcileProjects(project);

                Assert.Equal("main board", board.Description);
                Assert.True(saved.DeepEquals(board.BomInfo));
                Assert.Equal("bom.csv", board.BomFile.ProjectFileName);
            }
        }
    }
}
