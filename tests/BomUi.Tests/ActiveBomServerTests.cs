using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Server;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.ActiveBOM.Server.Dialogs;
using Melnotro.HostStandIn;
using Xunit;

namespace BomUi.Tests
{
    /// <summary>
    /// The commands of the Active BOM server (002) run by the host stand-in's command dispatch on a
    /// project of plain sheet files. The editor's views are WPF, which does not load under Mono, so
    /// the module is created here directly rather than by its plug-in factory, and documents are
    /// read from their files.
    /// </summary>
    public class ActiveBomServerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ActiveBom_" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly HostClient client;
        private readonly ActiveBomServerModule module;
        private readonly string bomDoc;

        public ActiveBomServerTests()
        {
            Directory.CreateDirectory(folder);
            var project = Path.Combine(folder, "Board.PrjPcb");
            bomDoc = Path.Combine(folder, "Board.BomDoc");
            File.WriteAllText(project, "[Document1]\nDocumentPath=Sheet1.SchDoc\n[Document2]\nDocumentPath=Sheet2.SchDoc\n[Document3]\nDocumentPath=Board.BomDoc\n");
            File.WriteAllText(Path.Combine(folder, "Sheet1.SchDoc"), "[R1]\nLibRef=RES\nComment=10k\nDescription=Resistor\n[C1]\nLibRef=CAP\nComment=100n\n");
            File.WriteAllText(Path.Combine(folder, "Sheet2.SchDoc"), "[R1]\nLibRef=RES\nComment=22k\nUniqueId=R1B\n");
            client = new HostClient(new IniFile(null), output);
            client.Workspace.AddProject(project);
            module = new ActiveBomServerModule(client);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Run(string command, string parameters)
        {
            var buffer = new StringBuilder(parameters);
            module.GetCommandLauncher().LaunchCommand(new StringBuilder(command), buffer, buffer.Length, null);
            return buffer.ToString();
        }

        [Fact]
        public void RunChecks_reports_the_issues_of_the_bom_in_the_messages_panel()
        {
            var result = Run("RunChecks", "Filename=" + bomDoc);

            // No line has supplier data (there is no supply chain here).
            Assert.Contains("Errors=0|Warnings=3", result);
            Assert.Equal(3, output.ToString().Split('\n').Count(l => l.Contains("[Warning]: No solution with supplier data")));
        }

        [Fact]
        public void Export_writes_the_bom_document_of_the_project_in_the_named_format()
        {
            var project = (RT_Workspace.IProject)client.GetDXPWorkspace().DM_FocusedProject();
            var manager = ActiveBomManagerFactory.Instance.GetManagerForProject(project);
            manager.Options.VisibleOrder.Set("Comment=100|Description=100");
            manager.SaveDocument(bomDoc);
            var csv = Path.Combine(folder, "Bom.csv");

            var result = Run("Export", "Filename=" + bomDoc + "|Exporter=CSV|Output=" + csv);

            // The columns are those the BOM document keeps.
            var lines = File.ReadAllLines(csv);
            Assert.Equal("Comment,Description", lines[0].TrimStart('\uFEFF'));
            Assert.Contains("\"10k\",\"Resistor\"", lines);
        }

        [Fact]
        public void Manual_solution_dialog_reports_a_duplicate_price_break_after_a_valid_one()
        {
            var dialog = new ManualSolutionDialogViewModel("Create Manual Solution");
            dialog.PriceBreaks.Add(dialog.CreatePriceBreak(1, 0.5, ""));
            dialog.PriceBreaks.Add(dialog.CreatePriceBreak(10, 0.4, ""));
            dialog.PriceBreaks.Add(dialog.CreatePriceBreak(10, 0.3, ""));

            Assert.Equal("Non unique quantity", ((IDataErrorInfo)dialog).Error);
        }

        [Fact]
        public void Change_batch_notifies_its_end_once_after_a_nested_batch_with_no_change_of_its_own()
        {
            var ended = 0;
            var changing = new BeginEndUpdate<object>(null, delegate { ended++; });

            using (changing.BeginEnd())
            {
                changing.OnOccurred();
                using (changing.BeginEnd())
                {
                }
            }

            Assert.Equal(1, ended);
        }
    }
}
