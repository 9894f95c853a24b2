using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Melmelia.DesignerHostStandIn;
using MelPrograms.Tests;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Lordalia;
using MELMELIA.DesignerPlugins.Lordalia.BusinessLayer;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>
    /// The Lordalia plug-in (164) reading the design the editor holds: the editor is the design tool stand-in
    /// (stubs/DesignerHost), given a design file that the test writes: J1's TDI runs through U1 and U2 back to its TDO.
    /// </summary>
    public class LordaliaImporterTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "lordalia-" + Guid.NewGuid().ToString("N"));
        private readonly string m_design;

        public LordaliaImporterTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "MELMELIA"));
            File.WriteAllText(Path.Combine(m_dir, "MELMELIA", "cpld.bsd"), "entity CPLD is end CPLD;\n");
            File.WriteAllText(Path.Combine(m_dir, "MELMELIA", "fpga.bsd"), "entity FPGA is end FPGA;\n");
            m_design = Path.Combine(m_dir, "Board.dsn");
            File.WriteAllText(m_design, "[J1]\nPin.1=TDI\nPin.2=TDO\nPin.3=TMS\nPin.4=TCK\nPin.5=GND\n" +
                "[U1]\nPackage=CPLD\nMELMELIA=cpld.bsd\nPin.1=TDI\nPin.2=U1_TDO\nPin.3=TMS\nPin.4=TCK\nPin.5=GND\n" +
                "[U2]\nPackage=FPGA\nMELMELIA=fpga.bsd\nPin.1=U1_TDO\nPin.2=TDO\nPin.3=TMS\nPin.4=TCK\nPin.5=GND\n");
        }

        public void Dispose()
        {
            LordaliaApp.DisposeContainer();
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void Import_reads_the_designs_parts_and_the_nets_joining_their_pins()
        {
            var editor = new LordaliaEditor();
            editor.Open(new DesignFile(m_design, TextWriter.Null));
            var importer = new LordaliaImporter(editor, null);

            importer.GenerateDesignerBoard(null);

            var board = importer.DesignerBoard;
            Assert.Equal("Board", board.Name);
            Assert.Equal(new[] { "J1", "U1", "U2" }, board.Components.Select(c => c.Reference));
            Assert.Equal(new[] { "U1.2", "U2.1" }, board.GetNetByName("U1_TDO").Pins.Select(p => p.ToString()).OrderBy(p => p));
            Assert.Equal(new[] { "GND" }, board.GroundNets.Select(n => n.Name));
        }

        /// <summary>A part's pin without a pin number is left out of its pins; the numbered ones are still found.</summary>
        [Fact]
        public void A_pin_without_a_number_is_skipped_when_a_parts_pins_are_read()
        {
            File.AppendAllText(m_design, "[R1]\nValue=10k\nPin.=\nPin.1=TMS\nPin.2=VCC\n");
            var editor = new LordaliaEditor();
            editor.Open(new DesignFile(m_design, TextWriter.Null));
            var importer = new LordaliaImporter(editor, null);

            importer.GenerateDesignerBoard(null);

            var r1 = importer.DesignerBoard.GetComponentByReference("R1");
            Assert.Equal(new[] { "1", "2" }, r1.Pins.Select(p => p.Number));
            Assert.Equal("R1.2", r1.GetPin("2").ToString());
        }

        /// <summary>The user opens the assistant from the editor's menu, opens the design and presses Generate.</summary>
        [Fact]
        public void Generate_lists_the_designs_JTAG_devices_with_their_BSDL_files()
        {
            var output = new StringWriter();
            Assert.True(Program.Run(new[] { "lordalia", m_design, "--exit" }, output) == 0, output.ToString());
            string devices = DftAssistantUser.Run(dialog => { }, DftAssistantUser.Press("m_btnGenerate"));
            Application.OpenForms.Cast<Form>().Single(f => f.Text == "MELMELIA DFT Assistant").Close();

            Assert.Equal("U1 cpld.bsd; U2 fpga.bsd", devices);
        }

        /// <summary>
        /// Show JTAG Access, past the registration dialog its button shows first, once Generate has built the board:
        /// unparsed BSDL files give the devices no TAP pins, so GND is coloured power/ground (2) and the other nets
        /// no-access (153), in bold; Hide gives every net back its colour and width from before.
        /// </summary>
        [Fact]
        public void Show_JTAG_access_colours_the_designs_nets_and_Hide_puts_them_back()
        {
            var output = new StringWriter();
            DesignerProjectScopeTests.OpenDesign(m_design, output);
            using (ILifetimeScope assistant = LordaliaApp.Container.BeginLifetimeScope(MELMELIA.LifetimeScope.Project))
            {
                var colouring = DesignerProjectScopeTests.OpenProject(assistant).Resolve<INetColouringController>();

                colouring.ShowInitialJtagAccess();
                colouring.HideJtagAccess();
            }

            Assert.Equal(new[]
            {
                "[design] Board.dsn: GND color 2", "[design] Board.dsn: GND width 3",
                "[design] Board.dsn: TCK, TDI, TDO, TMS, U1_TDO color 153", "[design] Board.dsn: TCK, TDI, TDO, TMS, U1_TDO width 3",
                "[design] Board.dsn: GND, TCK, TDI, TDO, TMS, U1_TDO color 0", "[design] Board.dsn: GND, TCK, TDI, TDO, TMS, U1_TDO width 1",
            }, output.ToString().Split(new[] { output.NewLine }, StringSplitOptions.None).Where(l => l.StartsWith("[design]")));
        }
    }
}
