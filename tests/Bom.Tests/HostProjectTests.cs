using System;
using System.IO;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Proxy;
using Melnotro.HostStandIn;
using Xunit;

namespace Bom.Tests
{
    /// <summary>
    /// The BOM of a project the host stand-in holds: its sheets are plain files of components.
    /// </summary>
    public class HostProjectTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BomHost_" + Guid.NewGuid().ToString("N"));
        private readonly string sheet;
        private readonly HostClient client;

        public HostProjectTests()
        {
            Directory.CreateDirectory(folder);
            var project = Path.Combine(folder, "Board.PrjPcb");
            sheet = Path.Combine(folder, "Sheet1.SchDoc");
            File.WriteAllText(project, "[Document1]\nDocumentPath=Sheet1.SchDoc\n");
            File.WriteAllText(sheet,
                "[R1]\nLibRef=RES\nFootprint=0402\nComment=10k\nDescription=Resistor\nTolerance=1%\n" +
                "[R2]\nLibRef=RES\nFootprint=0402\nComment=10k\nDescription=Resistor\nTolerance=1%\n" +
                "[C1]\nLibRef=CAP\nFootprint=0603\nComment=100n\nDescription=Capacitor\n" +
                "[MH1]\nLibRef=HOLE\nKind=Mechanical\nComment=M3\n");
            client = new HostClient(new IniFile(null), new StringWriter());
            client.RegisterServer("BomManagerFactory", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Melnotro.BOM.Factory.dll"));
            client.Workspace.AddProject(project);
            DXP.GlobalVars.Client = client;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private RT_Workspace.IProject Project => (RT_Workspace.IProject)client.GetDXPWorkspace().DM_FocusedProject();

        [Fact]
        public void Bom_of_a_host_project_groups_its_sheet_components_and_leaves_out_mechanical_parts()
        {
            var manager = BomManagerFactory.Instance.GetManagerForProject(Project);

            var lines = manager.Schema.Components;
            Assert.Equal(new[] { "100n", "10k" }, lines.Select(c => c.Parameters.StrValue["Comment"]).OrderBy(c => c));
            var resistors = lines.Single(c => c.Parameters.StrValue["Comment"] == "10k");
            Assert.Equal(2, resistors.Quantity);
            Assert.Equal("1%", resistors.Parameters.StrValue["Tolerance"]);
            Assert.Equal("RES", resistors.Parameters.StrValue["LibRef"]);
        }

        [Fact]
        public void A_changed_sheet_file_is_read_again()
        {
            var manager = BomManagerFactory.Instance.GetManagerForProject(Project);
            Assert.Equal(3, manager.Repository.Components.Count());

            File.AppendAllText(sheet, "[U1]\nLibRef=MCU\nComment=STM32\n");
            File.SetLastWriteTimeUtc(sheet, DateTime.UtcNow.AddMinutes(1));

            Assert.Equal(4, manager.Repository.Components.Count());
        }

        [Fact]
        public void The_factory_server_exports_the_bom_by_exporter_name()
        {
            Assert.True(client.StartServer("BomManagerFactory"));
            var factory = (IProxyBomManagerFactory)client.GetServerModuleByName("BomManagerFactory");
            var manager = factory.GetManagerForProject(Project);

            foreach (var exporter in new[] { "CSV", "TXT", "SimpleBOM", "HTML", "XML", "SystemBOM", "Excel", "PDF" })
            {
                var file = Path.Combine(folder, "Out", exporter + ".out");
                manager.ExportSchema(exporter, file);
                Assert.Contains("100n", File.ReadAllText(file));
            }

            var csv = File.ReadAllLines(Path.Combine(folder, "Out", "CSV.out"));
            Assert.Contains("\"10k\"", csv.Single(l => l.Contains("RES")));
        }

        [Fact]
        public void Excel_export_to_an_xls_file_is_written_in_the_legacy_binary_format()
        {
            var manager = BomManagerFactory.Instance.GetManagerForProject(Project);
            var file = Path.Combine(folder, "Parts.xls");

            manager.Export("Excel", file);

            Assert.Contains("format=\"Version97to2003\"", File.ReadAllText(file));
        }

        [Fact]
        public void Excel_automation_without_an_installed_Excel_is_the_exporters_own_error()
        {
            var manager = BomManagerFactory.Instance.GetManagerForProject(Project);

            Assert.Throws<Melnotro.BOM.Export.ExcelNotFoundException>(() => manager.Export("ExcelAutomation", Path.Combine(folder, "x.xlsx")));
        }

        [Fact]
        public void An_unknown_exporter_name_is_an_error()
        {
            var manager = BomManagerFactory.Instance.GetManagerForProject(Project);

            var error = Assert.Throws<BomException>(() => manager.Export("Nope", Path.Combine(folder, "x.out")));
            Assert.Equal("Exporter 'Nope' not found.", error.Message);
        }
    }
}
