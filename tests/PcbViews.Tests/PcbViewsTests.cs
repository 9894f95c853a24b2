using System.IO;
using System.Linq;
using Melnotro.HostStandIn;
using Xunit;

namespace PcbViews.Tests
{
    public class PcbViewsTests
    {
        private static string TempFile(string name, string text)
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static HostClient Host(StringWriter output, string options = null)
        {
            var client = new HostClient(new IniFile(options), output);
            DXP.GlobalVars.Client = client;
            return client;
        }

        /// <summary>
        /// The PCB editor of the host stand-in opens a board with 042's entry as its document views;
        /// the entry's WPF panels do not load under Mono, so the rules panel's view model is made on
        /// the board the way the entry makes it, and shown.
        /// </summary>
        [Fact]
        public void RulesPanel_ListsTheBoardsRuleClassesRulesAndViolations()
        {
            var board = TempFile("board.PcbDoc",
                "Rule;eRule_Clearance;Clearance;All;InNet('GND');Clearance = 10mil\n" +
                "Rule;eRule_Width;Width;All;;Min = 8mil\n" +
                "Violation;Clearance;Clearance between pad and track;\n" +
                "Violation;Clearance;Clearance at via;Waived\n");
            var output = new StringWriter();
            var client = Host(output);
            client.RegisterServer("PCB", typeof(Melnotro.PCB.DocumentViews.Entry).Assembly.Location);
            var document = client.OpenDocument("PCB", board);
            Assert.Contains("Melnotro.PCB.DocumentViews.Entry", output.ToString());

            var panel = new Melnotro.PCB.DocumentViews.ViewModels.PCBRulesAndViolationsPanelViewModel(new DXP.ServerDocumentReference(document));
            panel.VisibleChanged(true);
            // What the navigator hands on from the editor after the board loaded.
            panel.ReceiveNotification(new PcbViewNotification(PcbViewNotification.FilterUpdate));

            Assert.Equal(new[] { "[All Rules]", "Clearance Constraint", "Width Constraint" }, panel.RuleKindList.Select(c => c.Name));
            Assert.Equal(new[] { "All - InNet('GND')", "All" }, panel.RuleList.Select(r => r.Scope));
            Assert.Equal("Clearance between pad and track", panel.ViolationList.Single().Description);
            Assert.Equal("Clearance at via", panel.WaivedViolationList.Single().Description);
        }

        /// <summary>The board configuration model of an open board may be disposed a second time, as a view is disposed by its form and by the entry.</summary>
        [Fact]
        public void BoardConfigurationModel_DisposedTwice_DoesNotThrow()
        {
            var board = TempFile("board.PcbDoc", "Rule;eRule_Width;Width;All;;Min = 8mil\n");
            var client = Host(new StringWriter());
            client.RegisterServer("PCB", typeof(Melnotro.PCB.DocumentViews.Entry).Assembly.Location);
            var document = client.OpenDocument("PCB", board);

            var model = new Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models.BoardConfigurationModel(new DXP.ServerDocumentReference(document));
            model.Dispose();
            model.Dispose();
        }

        /// <summary>The templates of the host's template folder are listed and one is made the schematic default.</summary>
        [Fact]
        public void TemplateManager_ListsLocalTemplatesAndAppliesOneAsDefault()
        {
            var template = TempFile("A4.SchDot", "template");
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(template), "notes.txt"), string.Empty);
            var options = TempFile("host.ini", "[Templates]\nPath=" + Path.GetDirectoryName(template) + "\n");
            Host(new StringWriter(), options);

            var list = new Melnotro.TemplateManager.DataProviders.DataProviderManager().GetTemplateList(
                RT_Workspace.TTemplateSource.TS_ClientCache, new RT_Workspace.TTemplateKindSet(new[] { RT_Workspace.TTemplateKind.TT_Sheet_Schematic }), false);
            var listed = (RT_Workspace.ITemplateInfo)list.GetItem(0);
            Assert.Equal(1, list.GetCount());
            Assert.Equal("A4", listed.Name());

            new Melnotro.TemplateManager.DataProviders.DataProviderDefaultTemplate().SetDefaultTemplateList(new System.Collections.Generic.List<RT_Workspace.ITemplateInfo> { listed });

            Assert.Contains("PCBPROJECT:SCH=" + template, File.ReadAllText(options));
        }

        /// <summary>Choosing a server default for PCB documents offers no project templates; for projects it does.</summary>
        [Fact]
        public void TemplateManager_DefaultTemplateChoiceOffersProjectTemplatesOnlyForProjects()
        {
            const string projectTemplate = "FC1A77C8-015E-41BE-8C61-DDB93FE93299";

            Assert.DoesNotContain(projectTemplate, Melnotro.TemplateManager.Common.Utils.GetChooseDefaultTemplateContentTypeFilter(RT_Workspace.TTemplateKind.PCB));
            Assert.Contains(projectTemplate, Melnotro.TemplateManager.Common.Utils.GetChooseDefaultTemplateContentTypeFilter(RT_Workspace.TTemplateKind.PCBProject));
        }

        /// <summary>A .SimModel file is read into the implementation data the model editor edits.</summary>
        [Fact]
        public void SimModelFile_IsReadIntoTheEditorsImplementationData()
        {
            var file = TempFile("D1N4148.SimModel",
                "[Implementation]\nDescription=Switching diode\nModelName=D1N4148\nModelFilename=D1N4148.mdl\n\n" +
                "[Parameter0]\nName=Kind\nValue=General\n\n[Parameter1]\nName=SubKind\nValue=Diode\n\n" +
                "[Parameter2]\nName=Spice Prefix\nValue=D\n\n[Parameter3]\nName=Area Factor\nValue=2\n");
            Host(new StringWriter());

            var implementationFile = new SimModel.DataModels.ImplementationFiles.SimImplementationFile();
            Assert.True(implementationFile.ImportFromIniFile(file));
            var data = new SimModel.DataModels.ImplementationsData.EDMSImplementationsData.EdmsInternalImplementationData(implementationFile);
            data.FillImplementationData();

            Assert.Equal(new[] { "D1N4148", "D1N4148.mdl", "General", "Diode", "D" }, new[] { data.ModelName, data.ModelLocation, data.ModelKind, data.ModelSubKind, data.ModelPrefix });
            Assert.Equal("Area Factor=2", string.Join(",", data.GetParametersCopy().Values.Select(p => p.Name + "=" + p.Value)));
        }

        /// <summary>The Monte Carlo tolerances a document saved are read back when it loads.</summary>
        [Fact]
        public void SimulationConfig_LoadsTheSavedMonteCarloTolerances()
        {
            Host(new StringWriter());
            var saved = new Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.AdvancedSettingsModel();
            saved.Tolerances.Add(new Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.ToleranceParameter
            {
                Type = Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.ToleranceParameterType.Resistors,
                Value = new Melnotro.Data.Dimensional.RelativePercentValue(5),
            });
            string config = string.Empty;
            Melnotro.Simulation.Common.DocumentViews.Models.Config.SweepConfig.SetMonteCarloTolerances(ref config, saved, false,
                Melnotro.Simulation.Common.DocumentViews.Models.Config.ParamSaveLoadType.Save);

            var loaded = new Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.AdvancedSettingsModel();
            loaded.Tolerances.Add(new Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.ToleranceParameter
            {
                Type = Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.ToleranceParameterType.Resistors,
                Value = new Melnotro.Data.Dimensional.RelativePercentValue(10),
            });
            Melnotro.Simulation.Common.DocumentViews.Models.Config.SweepConfig.SetMonteCarloTolerances(ref config, loaded, false,
                Melnotro.Simulation.Common.DocumentViews.Models.Config.ParamSaveLoadType.Load);

            Assert.Equal(5d, loaded.Tolerances.Single().Value.Value);
        }
    }
}
