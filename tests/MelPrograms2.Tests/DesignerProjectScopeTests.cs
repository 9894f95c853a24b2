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
    /// its suggestion dialog, from the plug-in's own container. The editor is the design tool stand-in (stubs/DesignerHost), holding a design file
    /// the test writes: a CPLD and a pull resistor.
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
        /// built-in ones: an installed library's are packed here): it lists both, ticked to be assigned as passives. A
        /// click on R1's Assign box, as the window system sends it, leaves R2 alone to be assigned; choosing Ignored in
        /// R2's Assign As list then assigns R2 as ignored; a click on a column header sorts the devices under the header
        /// row, and they are assigned as before.
        /// </summary>
        [Fact]
        public void The_suggestion_dialog_assigns_the_ticked_devices_as_their_Assign_As_lists_say()
        {
            string[] assigned = null, ignored = null, listed = null, sorted = null;
            using (ILifetimeScope assistant = LordaliaApp.Container.BeginLifetimeScope(MELMELIA.LifetimeScope.Project))
            {
                ILifetimeScope projectScope = OpenProject(assistant);
                var devices = new List<MELMELIA.Common.DeviceDescriptor> { new MELMELIA.Common.DeviceDescriptor("board1", "R1"), new MELMELIA.Common.DeviceDescriptor("board1", "R2") };
                using (ILifetimeScope offering = projectScope.BeginLifetimeScope(b => b.RegisterInstance<IPassiveDeviceCategorisationSuggester>(new ResistorSuggester())))
                using (Owned<SuggestCategorisationDialog> dialog = offering.Resolve<SuggestCategorisationDialog.Factory>()(new SuggestCategorisationConfig(
                    devices, SuggestedDeviceType.Passive, MELMELIA.NetClasses.BomField.Value, true, false)))
                {
                    var form = dialog.Value;
                    var grid = form.Controls.Find("m_grid", true).OfType<MELMELIA.Controls.ModelGrid>().Single();
                    Func<string[]> assignments = () => form.Assignments.Select(a => a.Device.Reference + " " + a.Type).ToArray();
                    var started = DateTime.Now;
                    var user = new Timer { Interval = 100 };
                    user.Tick += (s, e) =>
                    {
                        // OK is enabled once the suggestions are made.
                        if (!form.Controls.Find("m_buttonOK", true).Single().Enabled && DateTime.Now - started < TimeSpan.FromMinutes(1))
                            return;
                        if (assigned == null)
                        {
                            // The middle of R1's Assign cell (column 4, after the hidden configuration column).
                            Click(grid, new Point(grid.Columns.Take(4).Where(c => c.Visible).Sum(c => c.Width) + grid.Columns[4].Width / 2,
                                grid.Rows[0].Height + grid.Rows[1].Height / 2));
                            assigned = assignments();
                            // R2's Assign As cell opens its list.
                            Click(grid, new Point(grid.Columns[0].Width + grid.Columns[1].Width / 2,
                                grid.Rows[0].Height + grid.Rows[1].Height + grid.Rows[2].Height / 2));
                            return;
                        }
                        user.Stop();
                        var list = (ComboBox)((SourceGrid.Cells.Editors.ComboBox)grid[2, 1].Editor).Control;
                        list.SelectedItem = list.Items.OfType<MELMELIA.Common.TypedControlItem<AssignAsType>>().Single(i => i.Value == AssignAsType.Ignored);
                        ignored = assignments();
                        // Two clicks on the Reference header sort the devices down from R2, under the header.
                        grid.Focus();
                        for (int i = 0; i < 2; i++)
                            Click(grid, new Point(grid.Columns[0].Width / 2, grid.Rows[0].Height / 2));
                        listed = Enumerable.Range(0, grid.RowsCount).Select(r => ((SourceGrid.Cells.Cell)grid[r, 0]).DisplayText).ToArray();
                        sorted = assignments();
                        form.Close();
                    };
                    user.Start();
                    form.ShowDialog();
                }
            }

            Assert.Equal(new[] { "R2 Connect" }, assigned);
            Assert.Equal(new[] { "R2 Ignored" }, ignored);
            Assert.Equal(new[] { "Reference", "R2", "R1 (10k)" }, listed);
            Assert.Equal(ignored, sorted);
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
