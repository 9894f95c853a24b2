using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.DxDesigner;
using MELMELIA.DI;
using Melmelia.DesignerHostStandIn;
using MelPrograms.Tests;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>
    /// The DFT Assistant in DxDesigner (105), as a user works it on the test's thread: DxDesigner (stubs/DesignerHost)
    /// holds a design of two JTAG devices in one chain from J1's TDI through U1 and U2 to J1's TDO, with their BSDL files
    /// in the project folder.
    /// </summary>
    public class DxDesignerAssistantTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "dxdesigner-" + Guid.NewGuid().ToString("N"));
        private readonly string m_design;
        private readonly StringWriter m_tool = new StringWriter();

        public DxDesignerAssistantTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "MELMELIA"));
            File.WriteAllText(Path.Combine(m_dir, "MELMELIA", "cpld.bsd"), "entity CPLD is end CPLD;\n");
            File.WriteAllText(Path.Combine(m_dir, "MELMELIA", "fpga.bsd"), "entity FPGA is end FPGA;\n");
            m_design = Path.Combine(m_dir, "Capture.dsn");
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Starts DxDesigner on the design (U2's categorisation given) and takes the user's steps on the assistant (see
        /// DftAssistantUser); returns the JTAG devices the assistant then lists.
        /// </summary>
        private string Run(string u2, Action<Form> answer, params Action<Form>[] steps)
        {
            File.WriteAllText(m_design, DftAssistantUser.Chain(u2));
            Assert.True(Program.Run(new[] { "dxdesigner", m_design, "--exit" }, m_tool) == 0, m_tool.ToString());
            string devices = DftAssistantUser.Run(answer, steps);
            // The stand-in is no COM object for the plug-in's release of its tool's as the window closes.
            typeof(DxDesignerApp).GetMethod("SetViewDrawComInterface").Invoke(null, new object[] { null });
            Application.OpenForms.Cast<Form>().Single(f => f.Text == "MELMELIA DFT Assistant").Close();
            return devices;
        }

        [Fact]
        public void Generate_lists_the_designs_JTAG_devices_with_their_BSDL_files()
        {
            string devices = Run("MELMELIA=fpga.bsd\n", dialog => { }, DftAssistantUser.Press("m_btnGenerate"));

            Assert.Equal("U1 cpld.bsd; U2 fpga.bsd", devices);
        }

        /// <summary>Add under the JTAG device list, with U2 and its BSDL file, writes U2's attribute into the design.</summary>
        [Fact]
        public void Adding_a_JTAG_device_writes_its_BSDL_file_into_the_design()
        {
            Run("", dialog =>
            {
                if (dialog.Text == "Add JTAG Device")
                {
                    dialog.Controls.OfType<ComboBox>().Single().Text = "U2";
                    dialog.Controls.OfType<TextBox>().Single().Text = Path.Combine(m_dir, "MELMELIA", "fpga.bsd");
                    dialog.AcceptButton.PerformClick();
                }
            }, DftAssistantUser.Press("m_btnGenerate"), DftAssistantUser.Press("m_buttonAddJtag"));

            Assert.Equal("fpga.bsd", new DesignFile(m_design, TextWriter.Null).Parts.Single(p => p.Reference == "U2")["MELMELIA"]);
        }

        /// <summary>
        /// Show JTAG Access, taken up behind the registration dialog its button shows the user first: the plug-in's net
        /// colouring controller, from the project scope Generate opened (as the assistant's panel takes it), colours the
        /// chain's nets in the design, and Hide JTAG Access gives them back the sheet's colour and width.
        /// </summary>
        [Fact]
        public void Showing_JTAG_access_colours_the_designs_nets_and_hiding_it_puts_them_back()
        {
            INetColouringController colouring = null;
            string shown = null;
            Run("MELMELIA=fpga.bsd\n", dialog => { }, DftAssistantUser.Press("m_btnGenerate"), assistant =>
            {
                DxDesignerApp.Container.Resolve<ProjectScopeManager>()
                    .AddCollection(new ScopeCollection { { (INetColouringController x) => colouring = x, null } });
                colouring.ShowInitialJtagAccess();
                shown = m_tool.ToString();
            }, assistant => colouring.HideJtagAccess());

            // No chain is set up, so the chain's nets show as without access (bold); Hide gives back the sheet's drawing.
            string hidden = m_tool.ToString().Substring(shown.Length);
            foreach (string net in new[] { "TDI", "U1_TDO", "TDO" })
            {
                Assert.Contains("[net] " + net + " colour=192,192,192 width=3", shown);
                Assert.Contains("[net] " + net + " colour=0,0,128 width=1", hidden);
            }
        }
    }
}
