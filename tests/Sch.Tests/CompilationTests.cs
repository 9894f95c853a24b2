using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Compilation.Compiler.Settings;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interactive;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using RT_ClientServerInterface;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// Compiling a project (043) into signals and reporting the violations a check found.
    /// </summary>
    public class CompilationTests
    {
        static CompilationTests()
        {
            new SchDataModelFactory().CreateDataModel();
        }

        /// <summary>A violation as a check engine reports it on one object: a floating net label or power port.</summary>
        private sealed class CheckViolation : ISchViolation
        {
            private readonly string description;

            public CheckViolation(TErrorKind errorKind, object affectedObject, string description)
            {
                ErrorKind = errorKind;
                AffectedObjects = new[] { affectedObject };
                this.description = description;
            }

            public TErrorKind ErrorKind { get; }
            public TErrorLevel ErrorLevel => TErrorLevel.eErrorLevelWarning;
            public TConnectionCode Code1 => default;
            public TConnectionCode Code2 => default;
            public bool IsSuppressed => false;
            public IReadOnlyList<object> AffectedObjects { get; }
            public string DocumentPath() => @"C:\P\Sheet1.SchDoc";
            public string Description() => description;
        }

        [Fact]
        public void Compiled_project_has_the_labelled_net_and_reports_a_violation_on_its_label()
        {
            var project = SignalsTests.BuildProject(new SchematicFixture());

            var compiledData = CompileProject(project);

            Assert.Contains(compiledData.GetSignals(), signal => signal.FullNameInfo.FullName == "NET1");

            var violationManager = new ProjectAdapter(compiledData).ViolationManager;
            var label = project.Schematics.Values.Single().GetObjects().OfType<NetLabel>().Single();
            violationManager.AddViolation(new CheckViolation(TErrorKind.eError_FloatingNetLabel, label, "Floating net label NET1"));

            var violation = violationManager.GetViolations().Single();
            Assert.Equal(TErrorKind.eError_FloatingNetLabel, violation.DM_ErrorKind());
            Assert.Equal(1, violation.DM_RelatedObjectCount());
            Assert.NotNull(violation.DM_RelatedObjects(0));
        }

        private static CompiledData CompileProject(ProjectData project)
        {
            var structure = new ProjectStructureBuilder(project.Schematics).Build(TFlattenMode.None);
            return ProjectCompiler.CreateCompiledData(project, structure, HierarchyBuilder.Build(project, structure),
                new List<ProjectVariant>(), new Annotations(new AnnotationDataContainer()), CompilationSettings.CreateDefault());
        }

        // A power port placed off any wire has no connection; a violation on it still gets a related object.
        [Fact]
        public void Violation_on_a_power_port_off_any_wire_gets_a_related_object()
        {
            var fixture = new SchematicFixture();
            var power = (ISchDataPower)SchDataModel.Instance.CreateDataModelObject(null, TObjectId.ePowerObject);
            power.SetText("GND");
            power.SetLocation(SchematicFixture.Loc(8, 8));
            fixture.Sheet.AddEx(power);
            var project = SignalsTests.BuildProject(fixture);

            var violationManager = new ProjectAdapter(CompileProject(project)).ViolationManager;
            var powerPort = project.Schematics.Values.Single().GetObjects().OfType<PowerObject>().Single();
            violationManager.AddViolation(new CheckViolation(TErrorKind.eError_FloatingPowerObject, powerPort, "Floating power object GND"));

            Assert.NotNull(violationManager.GetViolations().Single().DM_RelatedObjects(0));
        }

        // Compiling the sheet alone again gives its nets new ids; the sheet then finds its net by the new id.
        [Fact]
        public void Sheet_compiled_again_finds_its_net_by_the_new_id()
        {
            var compiledData = CompileProject(SignalsTests.BuildProject(new SchematicFixture()));
            var projectAdapter = new ProjectAdapter(compiledData);
            var label = compiledData.GetSignals().Single(signal => signal.FullNameInfo.FullName == "NET1").Objects.First(o => o.Value is NetLabel);
            var sheet = (DocumentLogicalAdapter)projectAdapter.GetDocumentByPath(@"C:\P\Sheet1.SchDoc");
            Assert.NotNull(sheet.GetNet(sheet.GetMatchingObjectOccurrence(label).GlobalSignal.Id));

            projectAdapter.MainCompile(TCompileMode.COMPILE_MODE_SINGLE_DOCUMENT, sheet, false, out _);

            Assert.Equal("NET1", sheet.GetNet(sheet.GetMatchingObjectOccurrence(label).GlobalSignal.Id)?.DM_FullNetName());
        }

        // A net item's full net name is its owner net's name as it is.
        [Fact]
        public void A_pin_of_a_net_has_the_net_name_as_its_full_net_name()
        {
            var compiledData = CompileProject(SignalsTests.BuildProject(new SchematicFixture()));
            var label = compiledData.GetSignals().Single(signal => signal.FullNameInfo.FullName == "NET1").Objects.First(o => o.Value is NetLabel);
            var sheet = (DocumentLogicalAdapter)new ProjectAdapter(compiledData).GetDocumentByPath(@"C:\P\Sheet1.SchDoc");
            var pin = sheet.GetNet(sheet.GetMatchingObjectOccurrence(label).GlobalSignal.Id).DM_Pins(0);

            Assert.Equal("NET1", new DMObjectHelperAdapter().NetItem_FullNetName(pin));
        }

        // A project file that cannot be read when its project is first opened is read again on the next open.
        [Fact]
        public void A_project_that_could_not_be_read_opens_on_the_next_try()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".PrjPcb");
            File.WriteAllText(file, "[Design]\n");
            try
            {
                // The host's schematic server sets up the compiler's services.
                new Melnotro.HostStandIn.SchServer(new Melnotro.HostStandIn.HostClient(new Melnotro.HostStandIn.IniFile(null), new StringWriter()),
                    typeof(CmdBase).Assembly.Location);
                var watcher = new DynamicCompilerChangesWatcher();
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    Assert.ThrowsAny<IOException>(() => watcher.GetOrAddProjectWatcher(file));
                }

                Assert.NotNull(watcher.GetOrAddProjectWatcher(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // The compiler takes the host project's mode (ApplicationUtils) and builds the structure and signals in it, as the
        // background compiler does: two sheets, each a pin on a wire with label NET1 and a port (IN1, IN2). The host's
        // global mode joins the labels across the sheets; its flat mode joins only ports, so the two nets stay apart.
        [Theory]
        [InlineData(TFlattenMode.eFlatten_Global, 1)]
        [InlineData(TFlattenMode.eFlatten_Flat, 2)]
        public void Host_mode_decides_whether_the_labels_of_two_sheets_join(TFlattenMode hostMode, int net1Count)
        {
            var hostProject = Defaults<IProject>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["DM_HierarchyMode"] = _ => hostMode,
            });
            var owner = Defaults<IProjectContainer>.Create(new Dictionary<string, Func<object[], object>>
            {
                ["get_Annotations"] = _ => new Annotations(new AnnotationDataContainer()),
                ["get_OriginalProject"] = _ => hostProject,
            });
            var idGenerator = new IdGenerator();
            var project = new ProjectData(idGenerator, owner, @"C:\P\P.PrjPcb");
            foreach (var (sheet, port) in new[] { ("Sheet1", "IN1"), ("Sheet2", "IN2") })
            {
                var fixture = new SchematicFixture();
                fixture.Port.SetName(port);
                fixture.Port.SetStyle(Rt_Schematic.TPortArrowStyle.eLeft);
                fixture.Part.SetCurrentPartID(1);
                fixture.Pin1.SetOwnerPartId(1);
                fixture.Pin2.SetOwnerPartId(1);
                fixture.Sheet.SetUniqueId(idGenerator.GenerateUniqueId());
                project.AddSchematicIfNotExists(SchematicBuilder.Build(@"C:\P\" + sheet + ".SchDoc", fixture.Sheet, idGenerator,
                    SchematicDataState.Loaded).GetSchematicData());
            }

            project.CollectProjectOptions();
            var structure = new ProjectStructureBuilder(project.Schematics).Build(project.GetOptions().HierarchyMode);
            var compiledData = ProjectCompiler.CreateCompiledData(project, structure, HierarchyBuilder.Build(project, structure),
                new List<ProjectVariant>(), new Annotations(new AnnotationDataContainer()), CompilationSettings.CreateDefault());

            var net1 = compiledData.GetSignals().Where(signal => signal.FullNameInfo.FullName == "NET1").ToList();
            Assert.Equal(net1Count, net1.Count);
            Assert.Equal(2, net1.Sum(signal => signal.GetPins().Count));
        }
    }
}
