using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Autofac.Features.OwnedInstances;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.DesignerPlugins.DxDesigner;
using MELMELIA.DesignerPlugins.Lordalia;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DeveloperCommon.PresentationLayer.Dialogs;
using MELMELIA.DI;
using MELMELIA.Library;
using Xunit;
using DesignFile = Melmelia.DesignerHostStandIn.DesignFile;
using LordaliaEditor = Melmelia.DesignerHostStandIn.LordaliaEditor;

// The plug-ins' containers are static, and a test may rebuild one: the tests of this assembly run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelPrograms2.Tests
{
    /// <summary>
    /// The Lordalia plug-in (164) once a design is open in the editor: its project controller opens the MELMELIA
    /// project beside the design, and the project scope it opens builds the assistant's categorisation controller and
    /// dialogs, from the plug-in's own container. The editor is the design tool stand-in (stubs/DesignerHost), holding
    /// a design file the test writes: a CPLD and a pull resistor.
    /// </summary>
    public class DesignerProjectScopeTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "lordalia-design-" + Guid.NewGuid().ToString("N"));
        private readonly string m_design;

        public DesignerProjectScopeTests()
        {
            Directory.CreateDirectory(m_dir);
            m_design = Path.Combine(m_dir, "board1.dsn");
            File.WriteAllText(m_design, "[U1]\nPackage=CPLD\nPin.1=TMS\n[R1]\nValue=10k\nPin.1=TMS\nPin.2=VCC\n");
            OpenDesign(m_design, TextWriter.Null);
        }

        /// <summary>The editor the plug-in is handed opens the design, printing what it does to it on output.</summary>
        internal static void OpenDesign(string design, TextWriter output)
        {
            var editor = new LordaliaEditor();
            editor.Open(new DesignFile(design, output));
            LordaliaApp.SetDesignEditorComInterface(editor);
        }

        public void Dispose()
        {
            LordaliaApp.DisposeContainer();
            Directory.Delete(m_dir, true);
        }

        /// <summary>Opens the design's MELMELIA project in the assistant's scope, as its Generate does, and gives its project scope.</summary>
        internal static ILifetimeScope OpenProject(ILifetimeScope assistant)
        {
            ILifetimeScope projectScope = null;
            assistant.Resolve<ProjectScopeManager>().AddCollection(new ScopeCollection { { (ILifetimeScope x) => projectScope = x, null } });
            assistant.Resolve<IProjectController>().OpenMelmeliaProject(null);
            return projectScope;
        }

        [Fact]
        public void Once_a_design_is_open_its_project_scope_builds_the_assistants_dialogs()
        {
            // The assistant's scope, as the editor's command opens it.
            using (ILifetimeScope assistant = LordaliaApp.Container.BeginLifetimeScope(MELMELIA.LifetimeScope.Project))
            {
                ILifetimeScope projectScope = OpenProject(assistant);

                using (projectScope.Resolve<Func<Owned<AddJtagDeviceDialog>>>()()) { }
                using (projectScope.Resolve<Func<Owned<UncategorisedDevicesDialog>>>()()) { }
                using (projectScope.Resolve<Func<Owned<CategorisedDevicesDialog>>>()()) { }
                // The suggestion dialog's control takes its autowired members from the project scope as it is built.
                using (projectScope.Resolve<SuggestCategorisationDialog.Factory>()(new SuggestCategorisationConfig(
                    new List<MELMELIA.Common.DeviceDescriptor>(), SuggestedDeviceType.Passive, MELMELIA.NetClasses.BomField.Value, true, false))) { }
                AssertViewMenuIsBuilt(projectScope);
            }
        }

        /// <summary>
        /// Assign PDD File: a PDD file on disk, with no XJEase library installed, is copied into the MELMELIA project, and
        /// the device's categorisation property is set in the design, which the editor saves.
        /// </summary>
        [Fact]
        public void Categorising_a_passive_device_copies_its_PDD_file_into_the_project_and_writes_it_into_the_design()
        {
            string pdd = Path.Combine(m_dir, "res.pdd");
            File.WriteAllText(pdd, "CONNECTION LIST\nCONNECT 1 TO 2;\nEND;\n");
            using (ILifetimeScope assistant = LordaliaApp.Container.BeginLifetimeScope(MELMELIA.LifetimeScope.Project))
            {
                ICategorisationController categorisation = OpenProject(assistant).Resolve<ICategorisationController>();

                categorisation.AddPassiveDevices(new[] { "R1" }, pdd);
            }

            Assert.True(File.Exists(Path.Combine(m_dir, "MELMELIA", "res.pdd")));
            Assert.Equal("res.pdd", new DesignFile(m_design, TextWriter.Null).Parts.Single(p => p.Reference == "R1")["MELMELIA"]);
        }

        /// <summary>
        /// The project scope builds the view menu as the suggestion dialog's control installs it in a designer plug-in
        /// (no view entries, so no schematic-viewer entry), with its state controller, which opens on the plug-in's
        /// viewers (no layout viewer: it holds no board), and the circuit view's analyser, which takes the licence check.
        /// </summary>
        internal static void AssertViewMenuIsBuilt(ILifetimeScope projectScope)
        {
            var appsCommon = typeof(MELMELIA.AppsCommon.BusinessLayer.ILicenceCheck).Assembly;
            using (var menu = new System.Windows.Forms.ContextMenuStrip())
            using (var viewItems = projectScope.Resolve<Func<MELMELIA.Controls.IViewToolStripItems>>()())
            {
                viewItems.Install(menu, MELMELIA.Controls.ViewItemsOptions.None);
                Assert.Empty(menu.Items);
            }
            projectScope.Resolve<MELMELIA.AppsCommon.PresentationLayer.IViewItemsStateController>();
            projectScope.Resolve<Func<MELMELIA.LayoutViewer.Controllers.ILayoutViewerCollectionController>>()();
            Assert.NotNull(projectScope.Resolve(appsCommon.GetType("MELMELIA.AppsCommon.CircuitView.AnalyserPlugin", true)));
        }
    }

    /// <summary>
    /// The DxDesigner plug-in (105): its container's project scope builds the suggest-categorisation dialog, whose
    /// control autowires its members from that scope. DxDesigner (stubs/DesignerHost) has no project open: the project
    /// controller is handed the project it opens.
    /// </summary>
    public class DxDesignerProjectScopeTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "dxdesigner-design-" + Guid.NewGuid().ToString("N"));

        public DxDesignerProjectScopeTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // The stand-in is no COM object for the container's release of DxDesigner's.
            typeof(DxDesignerApp).GetMethod("SetViewDrawComInterface").Invoke(null, new object[] { null });
            DxDesignerApp.DisposeContainer();
            Directory.Delete(m_dir, true);
        }

        /// <summary>Opens the plug-in's project scope on a new MELMELIA project beside the design, and runs the action in it.</summary>
        private void InProjectScope(Action<ILifetimeScope> action)
        {
            typeof(DxDesignerApp).GetMethod("SetViewDrawComInterface").Invoke(null, new[] { Melmelia.DesignerHostStandIn.ViewDrawObject.Of(
                new Melmelia.DesignerHostStandIn.VdApp("1.18")) });

            using (ILifetimeScope assistant = DxDesignerApp.Container.BeginLifetimeScope(MELMELIA.LifetimeScope.Project))
            {
                var projectController = assistant.Resolve<IProjectController>();
                var project = assistant.Resolve<MELMELIA.AppsCommon.IProjectOpener>().CreateProject(Path.Combine(m_dir, "board1.xjd"), MELMELIA.Common.AppId.NotSet, false);
                typeof(ProjectControllerBase).GetProperty(nameof(IProjectController.ProjectState)).SetValue(projectController, project);
                ILifetimeScope projectScope = null;
                var projectScopes = assistant.Resolve<ProjectScopeManager>();
                projectScopes.AddCollection(new ScopeCollection
                {
                    { (ILifetimeScope x) => projectScope = x, null },
                });

                projectScopes.Open();
                action(projectScope);
                projectScopes.Close();
            }
        }

        [Fact]
        public void The_project_scope_builds_the_suggest_categorisation_dialog_with_its_autowired_members()
        {
            InProjectScope(projectScope =>
            {
                using (Owned<SuggestCategorisationDialog> dialog = projectScope.Resolve<SuggestCategorisationDialog.Factory>()(new SuggestCategorisationConfig(
                    new List<MELMELIA.Common.DeviceDescriptor>(), SuggestedDeviceType.Passive, MELMELIA.NetClasses.BomField.Value, true, false))) { }
                DesignerProjectScopeTests.AssertViewMenuIsBuilt(projectScope);
            });
        }

        /// <summary>Suggests MELMELIA's built-in pull-resistor and resistor PDDs for every device.</summary>
        private class ResistorSuggester : IPassiveDeviceCategorisationSuggester
        {
            public IEnumerable<LibraryFile> GetPassiveSuggestions(MELMELIA.Common.DeviceDescriptor device, bool appendSeriesResistor = false) =>
                new[] { "pull-resistor.pdd", "resistor.pdd" }.Select(MandatoryFilesLibrary.GetInstance().GetFile);

            public IEnumerable<LibraryFile> GetLinkSuggestions(MELMELIA.Common.DeviceDescriptor device, SuggestedDeviceType suggestion) =>
                Enumerable.Empty<LibraryFile>();
        }

        /// <summary>
        /// The suggestion dialog the project scope builds, shown for two resistors to which PDDs are suggested (the
        /// built-in ones: an installed library's are packed here): it lists both, ticked to be assigned; a click on R1's
        /// Assign box, as the window system sends it, unticks R1 in the control's model of the rows, and R2 stays ticked.
        /// </summary>
        [Fact]
        public void A_click_on_a_devices_Assign_box_in_the_suggestion_dialog_reaches_the_controls_model()
        {
            string[] listed = null;
            bool?[] ticked = null;
            InProjectScope(projectScope =>
            {
                var devices = new List<MELMELIA.Common.DeviceDescriptor> { new MELMELIA.Common.DeviceDescriptor("board1", "R1"), new MELMELIA.Common.DeviceDescriptor("board1", "R2") };
                using (ILifetimeScope offering = projectScope.BeginLifetimeScope(b => b.RegisterInstance<IPassiveDeviceCategorisationSuggester>(new ResistorSuggester())))
                using (Owned<SuggestCategorisationDialog> dialog = offering.Resolve<SuggestCategorisationDialog.Factory>()(new SuggestCategorisationConfig(
                    devices, SuggestedDeviceType.Passive, MELMELIA.NetClasses.BomField.Value, true, false)))
                {
                    var form = dialog.Value;
                    var grid = form.Controls.Find("m_grid", true).OfType<MELMELIA.Controls.ModelGrid>().Single();
                    var started = DateTime.Now;
                    var user = new Timer { Interval = 100 };
                    user.Tick += (s, e) =>
                    {
                        // OK is enabled once the suggestions are made.
                        if (!form.Controls.Find("m_buttonOK", true).Single().Enabled && DateTime.Now - started < TimeSpan.FromMinutes(1))
                            return;
                        user.Stop();
                        listed = Enumerable.Range(1, grid.RowsCount - 1).Select(r => ((SourceGrid.Cells.Cell)grid[r, 0]).DisplayText).ToArray();
                        // The middle of R1's Assign cell (column 4, after the hidden configuration column).
                        Click(grid, new Point(grid.Columns.Take(4).Where(c => c.Visible).Sum(c => c.Width) + grid.Columns[4].Width / 2,
                            grid.Rows[0].Height + grid.Rows[1].Height / 2));
                        ticked = grid.Model.Rows.Skip(1).Select(r => ((MELMELIA.Controls.GridModel.GridCellCheckBox)r.Cells[4]).Checked).ToArray();
                        form.Close();
                    };
                    user.Start();
                    form.ShowDialog();
                }
            });

            Assert.Equal(new[] { "R1", "R2" }, listed);
            Assert.Equal(new bool?[] { false, true }, ticked);
        }

        /// <summary>A left button press and release at a point of the control, through its window procedure.</summary>
        private static void Click(Control control, Point point)
        {
            var windowProcedure = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var at = (IntPtr)(point.Y << 16 | point.X);
            windowProcedure.Invoke(control, new object[] { Message.Create(control.Handle, 0x0201, (IntPtr)1, at) }); // WM_LBUTTONDOWN
            windowProcedure.Invoke(control, new object[] { Message.Create(control.Handle, 0x0202, IntPtr.Zero, at) }); // WM_LBUTTONUP
        }
    }
}
