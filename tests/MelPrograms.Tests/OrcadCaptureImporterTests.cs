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

namespace MelPrograms.Tests
{
    /// <summary>
    /// The OrCAD Capture plug-in's design import: Capture's Tcl answers (a real Tcl 8.6 interpreter holding the test's
    /// answers) read into the designer board and written as a netlist.
    /// </summary>
    public class OrcadCaptureImporterTests
    {
        private const string S = "--XJTAGSPLIT--";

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
            // Capture's main window, which owns the assistant.
            var capture = new Form { Text = "OrCAD Capture - Board.dsn" };
            capture.Show();
            try
            {
                Tcl_FindExecutable(null);
                IntPtr interp = Tcl_CreateInterp();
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
                capture.Dispose();
                Directory.Delete(dir, true);
            }
        }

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
