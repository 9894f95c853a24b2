using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The host stand-in runs the extension's windows in the test process, one run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelnotroPlugin.Tests
{
    /// <summary>
    /// The DFT Assistant extension (162) in the host stand-in with the README's project and two resistors the design
    /// leaves uncategorised: Suggest categorisations, as a user presses it, makes its suggestions in its dialog.
    /// </summary>
    public class SuggestCategorisationsTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melnotro-suggest-" + Guid.NewGuid().ToString("N"));
        private bool m_busy;

        public SuggestCategorisationsTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void SuggestCategorisations_opens_its_dialog_and_the_panel_stays()
        {
            string registry = Path.Combine(m_dir, "registry");
            string key = Path.Combine(registry, "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v4", "full");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values>\n<value name=\"Release\" type=\"int\">528040</value>\n</values>\n");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            File.WriteAllText(Path.Combine(m_dir, "Board.PrjPcb"), "[Document1]\nDocumentPath=Sheet1.SchDoc\n");
            File.WriteAllText(Path.Combine(m_dir, "Sheet1.SchDoc"),
                "[J1]\nPin.1=TDI\nPin.2=TDO\nPin.3=TMS\nPin.4=TCK\nPin.5=GND\n" +
                "[U1]\nMELMELIA=cpld.bsd\nPin.1=TDI,Input\nPin.2=TDO,Output\nPin.3=TMS,Input\nPin.4=TCK,Input\nPin.5=GND,Power\n" +
                "[R1]\nComment=10k\nPin.1=TMS\nPin.2=VCC\n[R2]\nComment=10k\nPin.1=TCK\nPin.2=GND\n");
            Directory.CreateDirectory(Path.Combine(m_dir, "MELMELIA"));
            File.WriteAllText(Path.Combine(m_dir, "MELMELIA", "cpld.bsd"), "entity CPLD is end CPLD;\n");

            var output = new StringWriter();
            string dialogTitle = null;
            bool panelAfterDialog = false;
            var step = 0;
            var started = DateTime.Now;
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                Form panel = forms.SingleOrDefault(f => f.GetType().Name == "AssistantPanelForm");
                Form dialog = forms.FirstOrDefault(f => f.Modal);
                if (panel == null || DateTime.Now - started > TimeSpan.FromMinutes(1))
                {
                    // A window the steps do not expect (e.g. a crash report) ends the run.
                    user.Stop();
                    forms.ForEach(f => f.Close());
                }
                else if (dialog != null && dialog.GetType().Name == "SuggestCategorisationDialog")
                {
                    // OK is enabled once the suggestions are made.
                    if (dialog.Controls.Find("m_buttonOK", true).Single().Enabled)
                    {
                        dialogTitle = dialog.Text;
                        dialog.Close();
                    }
                }
                else if (!m_busy && dialog == null)
                {
                    switch (step++)
                    {
                        case 0:
                            Press(panel, "m_btnGenerate");
                            break;
                        case 1:
                            Press(panel, "m_buttonSuggest");
                            break;
                        default:
                            panelAfterDialog = dialogTitle != null;
                            user.Stop();
                            panel.Hide();
                            break;
                    }
                }
            };
            user.Start();

            int exitCode = Melnotro.HostStandIn.Program.Run(new[] { "MELMELIA.Melnotro.dll", "SellaTor", "OpenDftAssistant", "--project", Path.Combine(m_dir, "Board.PrjPcb") }, output);

            Assert.Equal("Suggested Categorisation (Passive)", dialogTitle);
            Assert.True(panelAfterDialog, output.ToString());
            Assert.Equal(0, exitCode);
        }

        /// <summary>The click runs from the panel's message queue, so a dialog it opens is seen by the next tick.</summary>
        private void Press(Form panel, string button)
        {
            m_busy = true;
            panel.BeginInvoke(new Action(() =>
            {
                ((Button)panel.Controls.Find(button, true).Single()).PerformClick();
                m_busy = false;
            }));
        }
    }
}
