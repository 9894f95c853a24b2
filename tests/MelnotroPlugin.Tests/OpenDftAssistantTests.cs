using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MelnotroPlugin.Tests
{
    /// <summary>
    /// The DFT Assistant extension (162) started by the host stand-in as the README runs it, with the .NET Framework
    /// release value in a registry of its own (MONO_REGISTRY_PATH), and used as a user does: Generate, a chain's TDI
    /// and TDO pins, Check Chain with its results added to the host's messages.
    /// </summary>
    public partial class OpenDftAssistantTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melnotro-assistant-" + Guid.NewGuid().ToString("N"));
        private bool m_busy;

        public OpenDftAssistantTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        private static string Rows(Form panel, string listView)
        {
            return string.Join("; ", ((ListView)Find(panel, listView)).Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
        }

        /// <summary>The click runs from the panel's message queue, so a dialog it opens is answered by the next tick.</summary>
        private void Press(Form panel, string button)
        {
            m_busy = true;
            panel.BeginInvoke(new Action(() =>
            {
                ((Button)Find(panel, button)).PerformClick();
                m_busy = false;
            }));
        }

        /// <summary>
        /// The project Board.PrjPcb with the one sheet given, U1's BSDL file cpld.bsd in its MELMELIA folder, and the .NET
        /// Framework release value in a registry of its own.
        /// </summary>
        private void WriteProject(string sheet)
        {
            string registry = Path.Combine(m_dir, "registry");
            string key = Path.Combine(registry, "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v4", "full");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values>\n<value name=\"Release\" type=\"int\">528040</value>\n</values>\n");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            File.WriteAllText(Path.Combine(m_dir, "Board.PrjPcb"), "[Document1]\nDocumentPath=Sheet1.SchDoc\n");
            File.WriteAllText(Path.Combine(m_dir, "Sheet1.SchDoc"), sheet);
            Directory.CreateDirectory(Path.Combine(m_dir, "MELMELIA"));
            File.WriteAllText(Path.Combine(m_dir, "MELMELIA", "cpld.bsd"), "entity CPLD is end CPLD;\n");
        }

        /// <summary>
        /// Runs the host as the README does and plays the user: each step runs on the panel when no dialog is open and the
        /// last click has come back, a dialog is handed to answer, and after the last step the windows are hidden, so the
        /// host ends. Returns the host's exit code.
        /// </summary>
        private int RunAssistant(TextWriter output, Action<Form> answer, params Action<Form>[] steps)
        {
            // Each run is a host of its own: the schematic server that SCH.GlobalVars keeps from an earlier run in this
            // process is forgotten.
            foreach (var field in typeof(SCH.GlobalVars).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                field.SetValue(null, null);
            }
            var step = 0;
            var started = DateTime.Now;
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                Form panel = forms.Single(f => f.GetType().Name == "AssistantPanelForm");
                Form dialog = forms.FirstOrDefault(f => f.Modal);
                if (DateTime.Now - started > TimeSpan.FromMinutes(1))
                {
                    // A window the steps do not expect (e.g. a crash report) ends the run.
                    user.Stop();
                    forms.ForEach(f => f.Close());
                }
                else if (dialog != null)
                {
                    answer(dialog);
                }
                else if (!m_busy && step < steps.Length)
                {
                    steps[step++](panel);
                }
                else if (!m_busy)
                {
                    user.Stop();
                    forms.ForEach(f => f.Hide());
                }
            };
            user.Start();

            return Melnotro.HostStandIn.Program.Run(new[] { "MELMELIA.Melnotro.dll", "SellaTor", "OpenDftAssistant", "--project", Path.Combine(m_dir, "Board.PrjPcb") }, output);
        }

        [Fact]
        public void OpenDftAssistant_lists_the_designs_devices_and_reports_its_broken_chain_in_the_hosts_messages()
        {
            // One JTAG chain from the header J1 to U1 (categorised by its BSDL file) and back, broken: the header's TDI
            // net does not reach U1's TDI pin.
            WriteProject("[J1]\nComment=JTAG header\nPin.1=TDI\nPin.2=TDO\nPin.3=TMS\nPin.4=TCK\nPin.5=GND\n" +
                "[U1]\nComment=CPLD\nMELMELIA=cpld.bsd\nPin.1=U1_TDI,Input\nPin.2=TDO,Output\nPin.3=TMS,Input\nPin.4=TCK,Input\nPin.5=GND,Power\n");

            var output = new StringWriter();
            string devices = null, netlist = null, chains = null;
            int exitCode = RunAssistant(output,
                dialog =>
                {
                    if (dialog.Text == "Chain Setup")
                    {
                        // TDI and TDO of the chain: the header's pins 1 and 2.
                        var combos = dialog.Controls.OfType<ComboBox>().ToList();
                        combos[0].SelectedItem = combos[2].SelectedItem = combos[0].Items.Cast<object>().First(d => d.ToString() == "J1");
                        combos[1].SelectedIndex = 0;
                        combos[3].SelectedIndex = 1;
                        dialog.AcceptButton.PerformClick();
                    }
                    else if (dialog.Text == "Chain Check Results")
                    {
                        dialog.Controls.OfType<CheckBox>().Single().Checked = true;
                        dialog.AcceptButton.PerformClick();
                    }
                },
                panel => Press(panel, "m_btnGenerate"),
                panel =>
                {
                    devices = Rows(panel, "m_listViewJtagDevices");
                    netlist = Find(panel, "m_labelUpToDate").Text;
                    Press(panel, "m_buttonAddTdiTdo");
                },
                panel =>
                {
                    chains = Rows(panel, "m_listViewTdiTdo");
                    Press(panel, "m_buttonCheckChain");
                });

            Assert.Contains("[view] SellaTor shown", output.ToString());
            Assert.Equal("Netlist is up to date", netlist);
            Assert.Equal("U1 cpld.bsd", devices);
            Assert.Equal("Chain J1.1 J1.2", chains);
            Assert.Contains("[message] [MELMELIA Fatal Error]: Chain 1 is broken: net TDI reaches neither the TDI pin of a JTAG device nor the TDO pin J1.2. (SellaTor, Board.PrjPcb)", output.ToString());
            Assert.Equal(0, exitCode);
        }
    }
}
