using System;
using System.Linq;
using System.Windows.Forms;

namespace MelPrograms.Tests
{
    /// <summary>
    /// A user of the DFT Assistant's window, on the test's thread as on the design tool's, for the designer plug-ins'
    /// tests (here, and linked into MelPrograms2.Tests); and the design they work on.
    /// </summary>
    internal static class DftAssistantUser
    {
        /// <summary>A chain from J1's TDI through U1 and U2 to J1's TDO; U2 is categorised or not.</summary>
        public static string Chain(string u2) => "[J1]\nPackage=HDR\nPin.1=TDI\nPin.2=TDO\n" +
            "[U1]\nPackage=CPLD\nMELMELIA=cpld.bsd\nPin.1=TDI\nPin.2=U1_TDO\n[U2]\nPackage=FPGA\n" + u2 + "Pin.1=U1_TDO\nPin.2=TDO\n";

        /// <summary>
        /// Takes the user's steps on the open assistant one after another (a step returns once the dialogs it opens
        /// have closed), answering each dialog with the answer, and gives the JTAG devices the assistant then lists.
        /// The assistant stays open.
        /// </summary>
        public static string Run(Action<Form> answer, params Action<Form>[] steps)
        {
            var windows = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
            Form assistant = windows.Single(f => f.Text == "MELMELIA DFT Assistant");
            string devices = null;
            int next = 0;
            bool busy = false, done = false;
            var started = DateTime.Now;
            var user = new Timer { Interval = 200 };
            user.Tick += (sender, e) =>
            {
                var dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !windows.Contains(f)).ToList();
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
                else if (!busy && next < steps.Length)
                {
                    busy = true;
                    var step = steps[next++];
                    assistant.BeginInvoke(new Action(() =>
                    {
                        step(assistant);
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
            return devices;
        }

        /// <summary>The user's click on one of the assistant's buttons.</summary>
        public static Action<Form> Press(string button) =>
            assistant => ((Button)assistant.Controls.Find(button, true).Single()).PerformClick();
    }
}
