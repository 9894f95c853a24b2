using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.DesignerPlugins.DxDesigner;
using Melmelia.DesignerHostStandIn;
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
        /// Starts DxDesigner on the design (U2's categorisation given) and presses the assistant's buttons one after
        /// another, answering the dialogs they open; returns the JTAG devices the assistant then lists.
        /// </summary>
        private string Run(string u2, Action<Form> answer, params string[] buttons)
        {
            File.WriteAllText(m_design, "[J1]\nPin.1=TDI\nPin.2=TDO\n[U1]\nPackage=CPLD\nMELMELIA=cpld.bsd\nPin.1=TDI\nPin.2=U1_TDO\n" +
                "[U2]\nPackage=FPGA\n" + u2 + "Pin.1=U1_TDO\nPin.2=TDO\n");
            var tool = new StringWriter();
            Assert.True(Program.Run(new[] { "dxdesigner", m_design, "--exit" }, tool) == 0, tool.ToString());
            Form assistant = Application.OpenForms.Cast<Form>().Single(f => f.Text == "MELMELIA DFT Assistant");
            string devices = null;
            int next = 0;
            bool busy = false, done = false;
            var started = DateTime.Now;
            var user = new Timer { Interval = 200 };
            user.Tick += (sender, e) =>
            {
                var dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != assistant).ToList();
                if (DateTime.Now - started > TimeSpan.FromMinutes(1))
                {
                    // A window the steps do not expect (e.g. a crash report) ends the run.
                    dialogs.ForEach(f => f.Close());
                    done = true;
                }
                else if (dialogs.Any())
                {
                    dialogs.ForEach(answer);
                }
                else if (!busy && next < buttons.Length)
                {
                    // The click returns once the dialogs it opens have closed.
                    busy = true;
                    var button = (Button)assistant.Controls.Find(buttons[next++], true).Single();
                    assistant.BeginInvoke(new Action(() =>
                    {
                        button.PerformClick();
                        busy = false;
                    }));
                }
                else if (!busy)
                {
                    var list = (ListView)assistant.Controls.Find("m_listViewJtagDevices", true).Single();
                    devices = string.Join("; ", list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[1].Text));
                    done = true;
                }
            };
            user.Start();
            while (!done)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            user.Stop();
            // The stand-in is no COM object for the plug-in's release of its tool's as the window closes.
            typeof(DxDesignerApp).GetMethod("SetViewDrawComInterface").Invoke(null, new object[] { null });
            assistant.Close();
            return devices;
        }

        [Fact]
        public void Generate_lists_the_designs_JTAG_devices_with_their_BSDL_files()
        {
            string devices = Run("MELMELIA=fpga.bsd\n", dialog => { }, "m_btnGenerate");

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
            }, "m_btnGenerate", "m_buttonAddJtag");

            Assert.Equal("fpga.bsd", new DesignFile(m_design, TextWriter.Null).Parts.Single(p => p.Reference == "U2")["MELMELIA"]);
        }
    }
}
