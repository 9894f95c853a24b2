using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Autofac.Features.OwnedInstances;
using Lordalia.DE;
using Lordalia.LE;
using Lordalia.StdAddin2;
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

// The plug-ins' containers are static, and a test may rebuild one: the tests of this assembly run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelPrograms2.Tests
{
    /// <summary>
    /// The Lordalia plug-in (164) once a design is open in the editor: its project controller opens the MELMELIA
    /// project beside the design, and the project scope it opens builds the assistant's categorisation controller and
    /// dialogs, from the plug-in's own container. The design is a plain stand-in: one sheet, no parts.
    /// </summary>
    public class DesignerProjectScopeTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "lordalia-design-" + Guid.NewGuid().ToString("N"));

        public DesignerProjectScopeTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            LordaliaApp.DisposeContainer();
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void Once_a_design_is_open_its_project_scope_builds_the_categorisation_controller_and_dialogs()
        {
            var circuitType = typeof(LordaliaApp).Assembly.GetType("Lordalia.DB.IZDG_SchCircuit");
            var circuit = LordaliaImporterTests.StandIn.Create(circuitType, new Dictionary<string, Func<object[], object>>
            {
                ["get_SheetNodes"] = _ => new LordaliaImporterTests.Objects(),
            });
            var editor = new LordaliaAddinTests.Editor
            {
                Design = LordaliaImporterTests.StandIn.Create<IZDG_DEDesign>(new Dictionary<string, Func<object[], object>>
                {
                    ["get_DesignFilePath"] = _ => Path.Combine(m_dir, "board1.prj"),
                    ["get_Name"] = _ => "board1",
                    ["get_ActiveTopCircuitPath"] = _ => Path.Combine(m_dir, "top"),
                    ["get_TopCirName"] = _ => "top",
                    ["get_Circuit"] = _ => circuit,
                }),
            };
            LordaliaApp.SetDesignEditorComInterface(editor);
            string pdd = Path.Combine(m_dir, "res.pdd");
            File.WriteAllText(pdd, "CONNECTION LIST\nCONNECT 1 TO 2;\nEND;\n");

            // The assistant's scope, as the editor's command opens it.
            using (ILifetimeScope assistant = LordaliaApp.Container.BeginLifetimeScope(MELMELIA.LifetimeScope.Project))
            {
                ICategorisationController categorisation = null;
                Func<Owned<AddJtagDeviceDialog>> addJtag = null;
                Func<Owned<UncategorisedDevicesDialog>> uncategorised = null;
                Func<Owned<CategorisedDevicesDialog>> categorised = null;
                SuggestCategorisationDialog.Factory suggest = null;
                ILifetimeScope projectScope = null;
                assistant.Resolve<ProjectScopeManager>().AddCollection(new ScopeCollection
                {
                    { (ILifetimeScope x) => projectScope = x, null },
                    { (ICategorisationController x) => categorisation = x, null },
                    { (Func<Owned<AddJtagDeviceDialog>> x) => addJtag = x, null },
                    { (Func<Owned<UncategorisedDevicesDialog>> x) => uncategorised = x, null },
                    { (Func<Owned<CategorisedDevicesDialog>> x) => categorised = x, null },
                    { (SuggestCategorisationDialog.Factory x) => suggest = x, null },
                });

                assistant.Resolve<IProjectController>().OpenMelmeliaProject(null);

                Assert.Equal("LordaliaCategorisationController", categorisation.GetType().Name);
                using (addJtag()) { }
                using (uncategorised()) { }
                using (categorised()) { }
                // The suggestion dialog's control takes its autowired members from the project scope as it is built.
                using (suggest(new SuggestCategorisationConfig(new List<MELMELIA.Common.DeviceDescriptor>(), SuggestedDeviceType.Passive,
                    MELMELIA.NetClasses.BomField.Value, true, false))) { }

                // A PDD file on disk, with no XJEase library installed, is copied into the MELMELIA project.
                categorisation.AddPassiveDevices(new[] { "R1" }, pdd);

                Assert.True(File.Exists(Path.Combine(m_dir, "MELMELIA", "res.pdd")));
                AssertViewMenuIsBuilt(projectScope);
            }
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
            Assert.Equal("ViewItemsStateController", projectScope.Resolve<MELMELIA.AppsCommon.PresentationLayer.IViewItemsStateController>().GetType().Name);
            Assert.False(projectScope.Resolve<Func<MELMELIA.LayoutViewer.Controllers.ILayoutViewerCollectionController>>()().LayoutViewerAvailable("board1"));
            Assert.NotNull(projectScope.Resolve(appsCommon.GetType("MELMELIA.AppsCommon.CircuitView.AnalyserPlugin", true)));
        }
    }

    /// <summary>
    /// The DxDesigner plug-in (105): its container's project scope builds the suggest-categorisation dialog, whose
    /// control autowires its members from that scope. DxDesigner's automation, through which the plug-in reads the
    /// design, is not here: the project controller is handed the project it opens, and the application object answers
    /// nothing.
    /// </summary>
    public class DxDesignerProjectScopeTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "dxdesigner-design-" + Guid.NewGuid().ToString("N"));

        /// <summary>DxDesigner's application object and its events: every call answers nothing.</summary>
        private class ViewDrawApp : System.Runtime.Remoting.Proxies.RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
        {
            public ViewDrawApp(Type type) : base(type) { }
            public string TypeName { get; set; }
            public bool CanCastTo(Type fromType, object o) => true;
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                return new System.Runtime.Remoting.Messaging.ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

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
            var setApp = typeof(DxDesignerApp).GetMethod("SetViewDrawComInterface");
            setApp.Invoke(null, new[] { new ViewDrawApp(setApp.GetParameters()[0].ParameterType).GetTransparentProxy() });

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
                    new List<MELMELIA.Common.DeviceDescriptor>(), SuggestedDeviceType.Passive, MELMELIA.NetClasses.BomField.Value, true, false)))
                {
                    Assert.IsType<SuggestCategorisationDialog>(dialog.Value);
                }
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

        /// <summary>
        /// A library database made by the library's own factory in its installation folder is the plug-in's XJEase
        /// library: the suggestions' search finds its files (their contents are packed, which this build cannot read).
        /// </summary>
        [Fact]
        public void An_installed_library_databases_files_are_found_by_the_suggestions_search()
        {
            var factory = new XJEaseLibraryFactory();
            string folder = Path.GetFullPath(factory.DefaultInstallationPath);
            string library = Path.Combine(folder, "melmelia.xjeaselib");
            Directory.CreateDirectory(folder);
            factory.CreateNewLibrary(library, null, "Passive devices");
            try
            {
                using (var editor = factory.Edit(library))
                using (var transaction = editor.BeginTransaction())
                {
                    editor.AddFile(new MandatoryLibraryFile("resistor.pdd", "Resistor", "Series resistor", new Version(1, 0), FileType.Pdd,
                        new byte[] { 1 }, "c1"));
                    transaction.Commit();
                }

                using (ILifetimeScope assistant = DxDesignerApp.Container.BeginLifetimeScope(MELMELIA.LifetimeScope.Project))
                {
                    // As the suggestions search it for a passive device's file (DefinitionFromLibraryController).
                    var offered = assistant.Resolve<IXJEaseLibraryController>().Current.SearchFiles("resistor.pdd", LibraryFileProperty.FileName, FileType.Pdd);

                    var file = Assert.Single(offered);
                    Assert.Equal(("resistor.pdd", "Resistor"), (file.FileName, file.Name));
                }
            }
            finally
            {
                File.Delete(library);
            }
        }
    }
}
