using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using MELMELIA.BelriTix.Application;
using MELMELIA.BelriTix.Business;
using MELMELIA.BelriTix.Business.Search;
using MELMELIA.BelriTix.Controller;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Core.Global;
using MELMELIA.Help;
using Xunit;

namespace MelViewers.Tests
{
    /// <summary>
    /// The thread the windows of these tests run on, one after another, for the whole run: under Mono every await of a
    /// window resumes on the thread that made the process's first control, so a second window thread's awaits never do.
    /// </summary>
    internal static class WindowThread
    {
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new System.Collections.Concurrent.BlockingCollection<Action>();

        static WindowThread()
        {
            var thread = new Thread(() =>
            {
                foreach (var action in Work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the action on the window thread, and returns when it has run.</summary>
        public static void Run(Action action)
        {
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }
    }

    public partial class HelpViewerTests
    {
        /// <summary>
        /// The help viewer's start: the window opens on the archive's start page, shows its table of
        /// contents and title (screenshot saved), and a word typed into its search box finds the page: the window
        /// sees each key first (as every MELMELIA window does, asking the system which window has the focus), and
        /// Return lists the page.
        /// </summary>
        [Fact]
        public void Help_viewer_opens_an_archive_at_its_start_shows_its_contents_and_finds_a_typed_search()
        {
            MakeArchive("guide.belritix", "User guide", "",
                ("start/intro.htm", "Introduction", "Connect the controller.", "controller"),
                ("ref.htm", "Reference", "All commands.", "commands"));
            Exception failure = null;
            string title = null, address = null;
            string[] contents = null;
            object[] found = null;
            var shot = Path.Combine(Path.GetTempPath(), "melviewers-help.png");

            WindowThread.Run(() =>
            {
                try
                {
                    var window = new HelpViewFactory().Open(new InitialLocation("guide.belritix"), m_dir);
                    window.StartPosition = FormStartPosition.Manual;
                    window.Location = Point.Empty;
                    Pump(1500);
                    title = window.Text;
                    contents = Find<TreeView>(window).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                    address = Find<ChromiumWebBrowser>(window).Address;
                    using (var bitmap = new Bitmap(window.Width, window.Height))
                    {
                        using (var g = Graphics.FromImage(bitmap))
                            g.CopyFromScreen(window.Location, Point.Empty, bitmap.Size);
                        bitmap.Save(shot, ImageFormat.Png);
                    }
                    var search = (ToolStripControlHost)window.GetType().GetField("m_textBoxSearch", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                    var pane = window.GetType().GetField("m_search", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                    var results = (ListView)pane.GetType().GetField("m_results", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pane);
                    var box = Find<TextBoxBase>(search.Control);
                    box.Focus();
                    foreach (char c in "controller\r")
                        Key(box, c == '\r' ? Keys.Return : (Keys)char.ToUpperInvariant(c), c);
                    for (int i = 0; i < 100 && results.Items.Count == 0; i++)
                        Pump(100);
                    found = results.Items.Cast<ListViewItem>().Select(i => i.Tag).ToArray();
                    window.Close();
                    Pump(300);
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });

            Assert.Null(failure);
            Assert.Equal("User guide", title);
            Assert.Equal(new[] { "Getting started", "Reference" }, contents);
            Assert.Equal(BelriTixUri.Make("guide.belritix", "").ToString(), address);
            Assert.True(new FileInfo(shot).Length > 0);
            Assert.Equal(new object[] { BelriTixUri.Make("guide.belritix", "start/intro.htm") }, found);
        }

        /// <summary>
        /// A key press as the message loop hands it on: the windows see it first (PreProcessMessage, which runs their
        /// ProcessCmdKey), then the focused control gets the key and its character.
        /// </summary>
        private static void Key(Control focused, Keys key, char character)
        {
            const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102;
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var message in new[] { Message.Create(focused.Handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero), Message.Create(focused.Handle, WM_CHAR, (IntPtr)character, IntPtr.Zero) })
            {
                var m = message;
                if (!focused.PreProcessMessage(ref m))
                    wndProc.Invoke(focused, new object[] { m });
                System.Windows.Forms.Application.DoEvents();
            }
        }

        internal static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if ((child as T ?? Find<T>(child)) is T found)
                    return found;
            }
            return null;
        }

        internal static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}

namespace MelViewers.Tests
{
    using System.Collections.Generic;
    using System.Text;
    using Autofac.Features.OwnedInstances;
    using MELMELIA.Common;
    using MELMELIA.Controls.Settings;
    using MELMELIA.IO;
    using MELMELIA.SchematicViewer.BusinessLayer;
    using MELMELIA.SchematicViewer.PresentationLayer;

    public class SchematicViewerWindowTests
    {
        /// <summary>
        /// The schematic viewer opened on a PDF the way other programs open it (a board's files and
        /// devices): the window shows one tab for the board, at the first of the PDF's two pages (screenshot saved).
        /// </summary>
        [Fact]
        public void Schematic_viewer_opens_a_board_pdf_in_a_tab()
        {
            var dir = Path.Combine(Path.GetTempPath(), "schematic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var pdf = Path.Combine(dir, "board.pdf");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] >>",
            };
            var text = new StringBuilder("%PDF-1.4\n");
            for (var i = 0; i < objects.Length; i++)
                text.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            File.WriteAllText(pdf, text.Append("trailer\n<< /Root 1 0 R >>\n%%EOF\n").ToString());

            Exception failure = null;
            string[] tabs = null;
            string status = null;
            var shot = Path.Combine(Path.GetTempPath(), "melviewers-schematic.png");
            WindowThread.Run(() =>
            {
                try
                {
                    var io = new BaseIoContext(dir);
                    SchematicViewerForm form = null;
                    var settings = new NullSchematicViewerSettingsController { BannerDisplaySettings = new Banner() };
                    var keys = new NullSchematicCommandKeyProcessor();
                    var projectBoards = new NoBoardQueryController(new List<MelmeliaFile>(), "Project", new string[0]);
                    var display = new SchematicDisplayController(io, projectBoards, settings, null, null,
                        controllers => new Owned<SchematicViewerForm>(form = new SchematicViewerForm(controllers, projectBoards, settings, io, null, null,
                            new NullFormLayoutSettings(), null, keys) { StartPosition = FormStartPosition.Manual, Location = Point.Empty }, new MemoryStream()));

                    display.DisplayNewFilesInSchematicViewer("Board", new List<MelmeliaFile> { new MelmeliaFile(pdf, MelmeliaFileType.SchematicPdf, io) }, new[] { "U1" });
                    HelpViewerTests.Pump(1500);
                    tabs = form.MdiChildren.Select(f => f.Text).Concat(AllDockContents(form)).ToArray();
                    status = string.Join(" ", HelpViewerTests.Find<StatusStrip>(form).Items.Cast<ToolStripItem>().Select(i => i.Text));
                    using (var bitmap = new Bitmap(form.Width, form.Height))
                    {
                        using (var g = Graphics.FromImage(bitmap))
                            g.CopyFromScreen(form.Location, Point.Empty, bitmap.Size);
                        bitmap.Save(shot, ImageFormat.Png);
                    }
                    display.Dispose();
                    HelpViewerTests.Pump(300);
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            Directory.Delete(dir, true);

            Assert.Null(failure);
            Assert.Equal(new[] { "Board" }, tabs);
            Assert.Contains("File: board.pdf      Page: 1/2", status);
            Assert.True(new FileInfo(shot).Length > 0);
        }

        internal sealed class Banner : MELMELIA.Controls.IBannerDisplaySettings
        {
            public MELMELIA.Controls.BannerProperties Properties => default;
            public bool IsParentProject => false;
            public bool IsVariantProject => false;
            public string VariantName => "";
            public event EventHandler SettingsUpdated;
            public void NotifySettingsHaveChanged() => SettingsUpdated?.Invoke(this, EventArgs.Empty);
        }

        private static IEnumerable<string> AllDockContents(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is MELMELIA.Docking.DockContent content && content.Visible)
                    yield return content.Text;
                foreach (var text in AllDockContents(child))
                    yield return text;
            }
        }
    }
}
