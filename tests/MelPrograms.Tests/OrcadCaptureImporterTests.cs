using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer;
using MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses;
using MELMELIA.DI;
using MELMELIA.IO;
using Melmelia.DesignerHostStandIn;
using Xunit;

// The assistant's windows run on the test's thread, as on Capture's: the tests of this assembly run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelPrograms.Tests
{
    /// <summary>
    /// The OrCAD Capture plug-in on a Capture design: Capture's Tcl (the design tool stand-in's, a real Tcl 8.6
    /// interpreter) answers from a design file, which the import reads into the designer board and the netlist, and
    /// into which the assistant's categorisations are written.
    /// </summary>
    public class OrcadCaptureImporterTests
    {
        private const string S = "--XJTAGSPLIT--";

        /// <summary>
        /// Capture's main window, which owns the assistant: one for the process, as the plug-in looks for it once.
        /// </summary>
        private static readonly Form Capture = new Form { Text = "OrCAD Capture" };

        /// <summary>
        /// Capture's Tcl interpreter, which the plug-in is handed once: one for the process, each test's design opened in it.
        /// </summary>
        private static IntPtr interpreter;

        private static readonly Type Main = typeof(IOrcadCaptureImporter).Assembly.GetType("MELMELIA.DesignerPlugins.OrcadCapture.OrcadCaptureMain", true);

        /// <summary>The plug-in's container while the assistant is open.</summary>
        private static ILifetimeScope Container => (ILifetimeScope)typeof(IOrcadCaptureImporter).Assembly
            .GetType("MELMELIA.DesignerPlugins.OrcadCapture.OrcadApp", true).GetProperty("Container").GetValue(null);

        [DllImport("libtcl8.6.so")]
        private static extern int Tcl_Eval(IntPtr interp, string script);

        [DllImport("libtcl8.6.so")]
        private static extern IntPtr Tcl_GetVar(IntPtr interp, string name, int flags);

        /// <summary>
        /// A two-section U1 (CPLD, categorised by its MELMELIA property) and a header J1; U1's pin 3 is unconnected.
        /// </summary>
        private const string Design = "[J1]\nPackage=HDR2\nDescription=Header\nPin.1=TDI\nPin.2=GND\n" +
            "[U1]\nPackage=CPLD\nValue=XC2C\nMELMELIA=cpld.bsd\nPin.1=TDI\n[U1]\nPackage=CPLD\nValue=XC2C\nPin.2=GND\nPin.3=\n";

        /// <summary>The chain's design, Capture.dsn, in a new folder whose MELMELIA project folder holds U1's BSDL file.</summary>
        private static string ChainDesign(string u2)
        {
            string dir = Path.Combine(Path.GetTempPath(), "orcad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "MELMELIA"));
            File.WriteAllText(Path.Combine(dir, "MELMELIA", "cpld.bsd"), "entity CPLD is end CPLD;\n");
            File.WriteAllText(Path.Combine(dir, "Capture.dsn"), DftAssistantUser.Chain(u2));
            return Path.Combine(dir, "Capture.dsn");
        }

        /// <summary>Capture opens the design file in its Tcl, and loads the assistant.</summary>
        private static void OpenDesign(string design)
        {
            if (interpreter == IntPtr.Zero)
            {
                interpreter = OrcadCapture.CreateInterpreter(design);
            }
            Assert.Equal(0, Tcl_Eval(interpreter, "set melmeliaDftAssistant::design {" + design + "}"));
            Capture.Show();
            Main.GetMethod("setTclInterpreter").Invoke(null, new object[] { interpreter });
            Main.GetMethod("LoadMelmeliaDftAssistant").Invoke(null, null);
        }

        [Fact]
        public void Import_reads_Capture_parts_and_nets_through_Tcl_and_writes_the_netlist()
        {
            string dir = Path.Combine(Path.GetTempPath(), "orcad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string design = Path.Combine(dir, "Board.dsn");
            File.WriteAllText(design, Design);
            try
            {
                OpenDesign(design);
                var importer = Container.Resolve<IOrcadCaptureImporter>();

                Assert.True(importer.ImportProject(design, null, true));
                string netlist = importer.Build(new BaseIoContext(dir), null, false, true);

                IDesignerBoard board = importer.DesignerBoard;
                Assert.Equal("Board", board.Name);
                Assert.Equal(new[] { "J1", "U1" }, board.Components.Select(c => c.Reference).ToArray());
                var u1 = (Component)board.GetComponentByReference("U1");
                Assert.Equal(new[] { "1", "2", "3" }, u1.Pins.Select(p => p.Number).ToArray());
                Assert.Equal(2, u1.Ids.Count);
                Assert.Null(u1.GetPin("3").Net);
                Assert.Equal(new[] { "U1" }, board.JtagComponents.Select(c => c.Reference).ToArray());
                Assert.Equal("cpld.bsd", u1.CategorisationString);
                var gnd = board.GetNetByName("GND");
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
            string design = ChainDesign("MELMELIA=fpga.bsd\n");
            string dir = Path.GetDirectoryName(design);
            File.WriteAllText(Path.Combine(dir, "MELMELIA", "fpga.bsd"), "entity FPGA is end FPGA;\n");
            try
            {
                Assert.Equal("U1 cpld.bsd; U2 fpga.bsd", RunAssistant(design, dialog => { }, DftAssistantUser.Press("m_btnGenerate")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// JTAG device Add in the assistant after Generate, as a user does it: the part's MELMELIA property is set in
        /// Capture and the design saved.
        /// </summary>
        [Fact]
        public void Add_JTAG_device_writes_its_BSDL_file_into_the_design()
        {
            string design = ChainDesign("");
            string dir = Path.GetDirectoryName(design);
            string bsdl = Path.Combine(dir, "fpga.bsd");
            File.WriteAllText(bsdl, "entity FPGA is end FPGA;\n");
            try
            {
                RunAssistant(design, dialog =>
                {
                    if (dialog.Text == "Add JTAG Device")
                    {
                        dialog.Controls.OfType<ComboBox>().Single().Text = "U2";
                        dialog.Controls.OfType<TextBox>().Single().Text = bsdl;
                        dialog.AcceptButton.PerformClick();
                    }
                }, DftAssistantUser.Press("m_btnGenerate"), DftAssistantUser.Press("m_buttonAddJtag"));

                Assert.Equal(DftAssistantUser.Chain("MELMELIA=fpga.bsd\n"), File.ReadAllText(design));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Show JTAG Access after Generate, behind the registration dialog the button shows first: the plug-in's net
        /// colouring controller, from the assistant's project scope, colours the design's nets by their access (ground
        /// red; the minimal BSDL files give the others none, grey) in bold; Hide puts Capture's own colours back.
        /// </summary>
        [Fact]
        public void Show_JTAG_access_colours_the_designs_nets_and_Hide_puts_them_back()
        {
            string design = ChainDesign("Pin.3=GND\n");
            string shown = null, hidden = null;
            // The nets Capture's Tcl holds coloured (a global variable): name, then colour and bold.
            string Coloured() => Marshal.PtrToStringAnsi(Tcl_GetVar(interpreter, "melmeliaDftAssistant::colours", 1));
            try
            {
                RunAssistant(design, dialog => { }, DftAssistantUser.Press("m_btnGenerate"), assistant =>
                {
                    INetColouringController colouring = null;
                    Container.Resolve<ProjectScopeManager>().AddCollection(new ScopeCollection { { (INetColouringController x) => colouring = x, null } });
                    colouring.ShowInitialJtagAccess();
                    shown = Coloured();
                    colouring.HideJtagAccess();
                    hidden = Coloured();
                });

                Assert.Equal("GND {{255 0 0} 1} TDI {{128 128 128} 1} TDO {{128 128 128} 1} U1_TDO {{128 128 128} 1}", shown);
                Assert.Equal("", hidden);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(design), true);
            }
        }

        /// <summary>
        /// The assistant on the design, as a user works it (see DftAssistantUser), the netlist settings answered with OK;
        /// closed after the steps. Gives its JTAG device list as it then stands.
        /// </summary>
        private static string RunAssistant(string design, Action<Form> answer, params Action<Form>[] steps)
        {
            OpenDesign(design);
            string devices = DftAssistantUser.Run(dialog =>
            {
                if (dialog.Text == "Netlist Settings")
                    dialog.AcceptButton.PerformClick();
                else
                    answer(dialog);
            }, steps);
            Application.OpenForms.Cast<Form>().Single(f => f.Text == "MELMELIA DFT Assistant").Close();
            return devices;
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
