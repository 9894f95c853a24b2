using System;
using System.IO;
using System.Linq;
using Melnotro.BOM.Output.OutputJob;
using Melnotro.HostStandIn;
using RT_Outputs;
using Xunit;

namespace BomUi.Tests
{
    /// <summary>
    /// The BOM output jobs (007) run by the host stand-in's Output Job system on a project whose
    /// sheet is a plain file of components.
    /// </summary>
    public class OutputJobTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BomOutput_" + Guid.NewGuid().ToString("N"));
        private readonly string project;

        public OutputJobTests()
        {
            Directory.CreateDirectory(folder);
            project = Path.Combine(folder, "Board.PrjPcb");
            File.WriteAllText(project, "[Document1]\nDocumentPath=Sheet1.SchDoc\n");
            File.WriteAllText(Path.Combine(folder, "Sheet1.SchDoc"),
                "[R1]\nLibRef=RES\nFootprint=0402\nComment=10k\nDescription=Resistor\n" +
                "[R2]\nLibRef=RES\nFootprint=0402\nComment=10k\nDescription=Resistor\n" +
                "[R3]\nLibRef=RES\nFootprint=0402\nComment=1k\nDescription=Resistor\n" +
                "[C1]\nLibRef=CAP\nFootprint=0603\nComment=100n\nDescription=Capacitor\n");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Run(string parameters)
        {
            var output = new StringWriter();
            Melnotro.HostStandIn.Program.Run(new[] { "Melnotro.BOM.Output.dll", "OutputJob", "Generate", parameters, "--project", project, "--exit" }, output);
            return output.ToString();
        }

        [Fact]
        public void Bom_output_writes_the_project_bom_in_the_format_its_settings_name_one_line_per_group()
        {
            var output = Run("Name=Parts|Folder=" + Path.Combine(folder, "Out") + "|General=\"BatchMode=0\"|GroupOrder=\"Comment=True|Footprint=True\"");

            var file = Path.Combine(folder, "Out", "Parts-Board.csv");
            Assert.Contains("[output] " + file, output);
            var lines = File.ReadAllLines(file);
            Assert.Equal("Comment,Description,Designator,Footprint,LibRef,Quantity", lines[0].TrimStart('\uFEFF'));
            Assert.Contains("\"100n\",\"Capacitor\",\"C1\",\"0603\",\"CAP\",\"1\"", lines);
            Assert.Contains("\"10k\",\"Resistor\",\"R1, R2\",\"0402\",\"RES\",\"2\"", lines);
            Assert.Contains("\"1k\",\"Resistor\",\"R3\",\"0402\",\"RES\",\"1\"", lines);
        }

        [Fact]
        public void Violations_output_writes_a_web_page()
        {
            var output = Run("Type=BOM_Violations|Folder=" + Path.Combine(folder, "Out"));

            var file = Path.Combine(folder, "Out", "Bill of Materials-Board.html");
            Assert.Contains("[output] " + file, output);
            Assert.Contains("0 violation(s)", File.ReadAllText(file));
        }

        [Fact]
        public void Bom_output_runs_with_default_settings_for_a_generator_without_outputer_info()
        {
            var client = new HostClient(new IniFile(null), TextWriter.Null);
            client.Workspace.AddProject(project);
            DXP.GlobalVars.Client = client;
            var factory = new OutputFactory();
            factory.Initialize(client);
            var job = new PlainOutputJob(client);

            var settings = factory.CreateSettings(HostObject.Wrap<IOutputGenerator>(job));
            settings.ImportFromParameters("General=\"BatchMode=0\"", '|');
            factory.CreateHost(settings, folder).GenerateOutput();

            Assert.Contains("R3", File.ReadAllText(job.Generated.Single()));
        }

        /// <summary>An output whose generator has no extra info, so no outputer.</summary>
        private sealed class PlainOutputJob : OutputJob, IHostObject
        {
            public PlainOutputJob(HostClient client) : base(client, "") { }

            public Type[] HostInterfaces => new[] { typeof(IOutputGenerator) };
        }
    }
}
