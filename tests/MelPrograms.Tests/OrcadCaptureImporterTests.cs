using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer;
using MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses;
using MELMELIA.IO;
using Xunit;

// The assistant's windows run on the test's thread, as on Capture's: the tests of this assembly run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelPrograms.Tests
{
    /// <summary>
    /// The OrCAD Capture plug-in's design import: Capture's Tcl answers (a real Tcl 8.6 interpreter holding the test's
    /// answers) read into the designer board and written as a netlist.
    /// </summary>
    public class OrcadCaptureImporterTests
    {
        private const string S = "--XJTAGSPLIT--";

        /// <summary>
        /// Capture's main window, which owns the assistant: one for the process, as the plug-in looks for it once.
        /// </summary>
        private static readonly Form Capture = new Form { Text = "OrCAD Capture" };

        /// <summary>Capture's Tcl interpreter, which the plug-in is handed once: one for the process.</summary>
        private static readonly Lazy<IntPtr> Interpreter = new Lazy<IntPtr>(() =>
        {
            Tcl_FindExecutable(null);
            return Tcl_CreateInterp();
        });

        [DllImport("libtcl8.6.so")]
        private static extern void Tcl_FindExecutable(string argv0);

        [DllImport("libtcl8.6.so")]
        private static extern IntPtr Tcl_CreateInterp();

        [DllImport("libtcl8.6.so")]
        private static extern int Tcl_Eval(IntPtr interp, string script);

        /// <summary>
        /// A two-section U1 (CPLD, categorised by its MELMELIA property) and a header J1; GND is two net objects, and
        /// U1's pin 3 is unconnected.
        /// </summary>
        private const string Design = @"
namespace eval melmeliaDftAssistant {}
proc melmeliaDftAssistant::getNets {} {
    return [list \
        [list {MELMELIA Net Name" + S + @"TDI} {MELMELIA Net Id" + S + @"11}] \
        [list {MELMELIA Net Name" + S + @"GND} {MELMELIA Net Id" + S + @"12}] \
        [list {MELMELIA Net Name" + S + @"GND} {MELMELIA Net Id" + S + @"13}]]
}
proc melmeliaDftAssistant::getComponents {} {
    return [list \
        [list {MELMELIA Placed Part" + S + @"J1} {MELMELIA Package Name" + S + @"HDR2} {MELMELIA Part Value" + S + @"} \
              {MELMELIA Part Id" + S + @"1} {MELMELIA Properties" + S + @"{Description : Header, }} \
              {MELMELIA DboPortOccurrence Id" + S + @"2} {MELMELIA Pin Number" + S + @"1} {MELMELIA Pin Net" + S + @"TDI} \
              {MELMELIA DboPortOccurrence Id" + S + @"3} {MELMELIA Pin Number" + S + @"2} {MELMELIA Pin Net" + S + @"GND}] \
        [list {MELMELIA Placed Part" + S + @"U1} {MELMELIA Package Name" + S + @"CPLD} {MELMELIA Part Value" + S + @"XC2C} \
              {MELMELIA Part Id" + S + @"4} {MELMELIA Properties" + S + @"{MELMELIA : cpld.bsd, }} \
              {MELMELIA DboPortOccurrence Id" + S + @"5} {MELMELIA Pin Number" + S + @"1} {MELMELIA Pin Net" + S + @"TDI}] \
        [list {MELMELIA Placed Part" + S + @"U1} {MELMELIA Package Name" + S + @"CPLD} {MELMELIA Part Value" + S + @"XC2C} \
              {MELMELIA Part Id" + S + @"6} {MELMELIA Properties" + S + @"} \
              {MELMELIA DboPortOccurrence Id" + S + @"7} {MELMELIA Pin Number" + S + @"2} {MELMELIA Pin Net" + S + @"GND} \
              {MELMELIA DboPortOccurrence Id" + S + @"8} {MELMELIA Pin Number" + S + @"3} {MELMELIA Pin Net" + S + @"}]]
}";

        [Fact]
        public void Import_reads_Capture_parts_and_nets_through_Tcl_and_writes_the_netlist()
        {
            string dir = Path.Combine(Path.GetTempPath(), "orcad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var plugin = typeof(IOrcadCaptureImporter).Assembly;
            var main = plugin.GetType("MELMELIA.DesignerPlugins.OrcadCapture.OrcadCaptureMain", true);
            Capture.Show();
            try
            {
                IntPtr interp = Interpreter.Value;
                Assert.Equal(0, Tcl_Eval(interp, Design));
                main.GetMethod("setTclInterpreter").Invoke(null, new object[] { interp });
                main.GetMethod("LoadMelmeliaDftAssistant").Invoke(null, null);
                var container = (ILifetimeScope)plugin.GetType("MELMELIA.DesignerPlugins.OrcadCapture.OrcadApp", true).GetProperty("Container").GetValue(null);
                var importer = container.Resolve<IOrcadCaptureImporter>();

                Assert.True(importer.ImportProject(Path.Combine(dir, "Board.dsn"), null, true));
                string netlist = importer.Build(new BaseIoContext(dir), null, false, true);

                IDesignerBoard board = importer.DesignerBoard;
                Assert.Equal("Board", board.Name);
                Assert.Equal(new[] { "J1", "U1" }, board.Components.Select(c => c.Reference).ToArray());
                var u1 = (Component)board.GetComponentByReference("U1");
                Assert.Equal(new[] { "1", "2", "3" }, u1.Pins.Select(p => p.Number).ToArray());
                Assert.Equal(new[] { "4", "6" }, u1.Ids);
                Assert.Null(u1.GetPin("3").Net);
                Assert.Equal(new[] { "U1" }, board.JtagComponents.Select(c => c.Reference).ToArray());
                Assert.Equal("cpld.bsd", u1.CategorisationString);
                var gnd = board.GetNetByName("GND");
                Assert.Equal(new[] { "12", "13" }, gnd.LineIds.ToArray());
                Assert.Equal(new[] { "J1.2", "U1.2" }, gnd.Pins.Select(p => p.ToString()).ToArray());
                Assert.Equal(new[] { "GND" }, board.GroundNets.Select(n => n.Name).ToArray());

                Assert.Equal(Path.Combine(dir, "Board.net"), netlist);
                string text = File.ReadAllText(netlist);
                Assert.Contains("<Pin Component=\"U1\" Number=\"2\" />", text);
                Assert.DoesNotContain("Number=\"3\"", text);
            }
            finally
            {
                Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "MELMELIA DFT Assistant")?.Close();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Generate in the assistant, as a user presses it (the netlist settings answered with OK), on a Capture design
        /// with two JTAG devices in one chain: the panel lists them with their BSDL files from the project folder.
        /// </summary>
        [Fact]
        public void Generate_lists_the_designs_JTAG_devices_with_their_BSDL_files()
        {
            string dir = Path.Combine(Path.GetTempPath(), "orcad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "MELMELIA"));
            File.WriteAllText(Path.Combine(dir, "MELMELIA", "cpld.bsd"), "entity CPLD is end CPLD;\n");
            File.WriteAllText(Path.Combine(dir, "MELMELIA", "fpga.bsd"), "entity FPGA is end FPGA;\n");
            string design = Path.Combine(dir, "Capture.dsn");
            File.WriteAllText(design, "");
            var plugin = typeof(IOrcadCaptureImporter).Assembly;
            var main = plugin.GetType("MELMELIA.DesignerPlugins.OrcadCapture.OrcadCaptureMain", true);
            Capture.Show();
            string devices = null;
            try
            {
                IntPtr interp = Interpreter.Value;
                Assert.Equal(0, Tcl_Eval(interp, Chain.Replace("DESIGN", design)));
                main.GetMethod("setTclInterpreter").Invoke(null, new object[] { interp });
                main.GetMethod("LoadMelmeliaDftAssistant").Invoke(null, null);
                Form assistant = Application.OpenForms.Cast<Form>().Single(f => f.Text == "MELMELIA DFT Assistant");
                bool pressed = false, generated = false, done = false;
                var started = DateTime.Now;
                var user = new Timer { Interval = 200 };
                user.Tick += (sender, e) =>
                {
                    var dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != assistant && f != Capture).ToList();
                    if (DateTime.Now - started > TimeSpan.FromMinutes(1))
                    {
                        // A window the steps do not expect (e.g. a crash report) ends the run.
                        user.Stop();
                        dialogs.ForEach(f => f.Close());
                        assistant.Close();
                        done = true;
                    }
                    else if (dialogs.Any(f => f.Text == "Netlist Settings"))
                    {
                        dialogs.First(f => f.Text == "Netlist Settings").AcceptButton.PerformClick();
                    }
                    else if (!pressed)
                    {
                        // The click returns once Generate's progress dialog has closed.
                        pressed = true;
                        assistant.BeginInvoke(new Action(() =>
                        {
                            ((Button)assistant.Controls.Find("m_btnGenerate", true).Single()).PerformClick();
                            generated = true;
                        }));
                    }
                    else if (generated && dialogs.Count == 0)
                    {
                        user.Stop();
                        devices = string.Join("; ", ((ListView)assistant.Controls.Find("m_listViewJtagDevices", true).Single()).Items.Cast<ListViewItem>()
                            .Select(i => i.SubItems[0].Text + " " + i.SubItems[1].Text));
                        assistant.Close();
                        done = true;
                    }
                };
                user.Start();
                while (!done)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }

                Assert.Equal("U1 cpld.bsd; U2 fpga.bsd", devices);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Capture's answers for a design (DESIGN) whose chain runs from J1's TDI through U1 and U2 to J1's TDO.</summary>
        private const string Chain = @"
namespace eval melmeliaDftAssistant {}
proc melmeliaDftAssistant::getActiveDesignName {} { return {DESIGN} }
proc melmeliaDftAssistant::isModified {} { return 0 }
proc melmeliaDftAssistant::resetWiresAndNets {} { return 0 }
proc melmeliaDftAssistant::resetWiresAndNets2 {} { return 0 }
proc melmeliaDftAssistant::getNets {} {
    return [list [list {MELMELIA Net Name" + S + @"TDI} {MELMELIA Net Id" + S + @"1}] [list {MELMELIA Net Name" + S + @"U1_TDO} {MELMELIA Net Id" + S + @"2}] \
        [list {MELMELIA Net Name" + S + @"TDO} {MELMELIA Net Id" + S + @"3}]]
}
proc melmeliaDftAssistant::getComponents {} {
    return [list \
        [list {MELMELIA Placed Part" + S + @"J1} {MELMELIA Package Name" + S + @"HDR} {MELMELIA Part Value" + S + @"} {MELMELIA Part Id" + S + @"4} \
              {MELMELIA Properties" + S + @"} {MELMELIA DboPortOccurrence Id" + S + @"5} {MELMELIA Pin Number" + S + @"1} {MELMELIA Pin Net" + S + @"TDI} \
              {MELMELIA DboPortOccurrence Id" + S + @"6} {MELMELIA Pin Number" + S + @"2} {MELMELIA Pin Net" + S + @"TDO}] \
        [list {MELMELIA Placed Part" + S + @"U1} {MELMELIA Package Name" + S + @"CPLD} {MELMELIA Part Value" + S + @"} {MELMELIA Part Id" + S + @"7} \
              {MELMELIA Properties" + S + @"{MELMELIA : cpld.bsd, }} {MELMELIA DboPortOccurrence Id" + S + @"8} {MELMELIA Pin Number" + S + @"1} \
              {MELMELIA Pin Net" + S + @"TDI} {MELMELIA DboPortOccurrence Id" + S + @"9} {MELMELIA Pin Number" + S + @"2} {MELMELIA Pin Net" + S + @"U1_TDO}] \
        [list {MELMELIA Placed Part" + S + @"U2} {MELMELIA Package Name" + S + @"FPGA} {MELMELIA Part Value" + S + @"} {MELMELIA Part Id" + S + @"10} \
              {MELMELIA Properties" + S + @"{MELMELIA : fpga.bsd, }} {MELMELIA DboPortOccurrence Id" + S + @"11} {MELMELIA Pin Number" + S + @"1} \
              {MELMELIA Pin Net" + S + @"U1_TDO} {MELMELIA DboPortOccurrence Id" + S + @"12} {MELMELIA Pin Number" + S + @"2} {MELMELIA Pin Net" + S + @"TDO}]]
}";

        /// <summary>
        /// A pin on a net the design does not list, and two sections of one reference in different packages, stop the
        /// read with the lines at fault.
        /// </summary>
        [Fact]
        public void Parts_that_do_not_fit_the_design_stop_the_read()
        {
            var extractor = new ProjectExtractor("Board", true);
            var pinLines = new List<string> { "MELMELIA DboPortOccurrence Id" + S + "5", "MELMELIA Pin Number" + S + "1", "MELMELIA Pin Net" + S + "TDI" };
            var lines = Header("U1", "CPLD", "4").Concat(pinLines).ToList();

            var unknownNet = Assert.Throws<ProjectExtractorException>(() => new Component(extractor).Parse(lines));
            Assert.Equal("TDI", unknownNet.Detail);
            Assert.Equal(pinLines, unknownNet.ParserLines);

            var first = new Component(extractor);
            first.Parse(Header("U1", "CPLD", "4"));
            var second = new Component(extractor);
            second.Parse(Header("U1", "FPGA", "6"));
            var packages = Assert.Throws<ProjectExtractorException>(() => first.Combine(second));
            Assert.Equal("Combining components with different package names: U1", packages.Message);
        }

        private static List<string> Header(string reference, string package, string id)
        {
            return new List<string>
            {
                "MELMELIA Placed Part" + S + reference, "MELMELIA Package Name" + S + package, "MELMELIA Part Value" + S,
                "MELMELIA Part Id" + S + id, "MELMELIA Properties" + S,
            };
        }
    }
}
