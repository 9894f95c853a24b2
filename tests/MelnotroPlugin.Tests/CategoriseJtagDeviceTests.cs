using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MelnotroPlugin.Tests
{
    /// <summary>
    /// The DFT Assistant's JTAG device list and JTAG access view (162) on the README's dft project with the FPGA U2: the
    /// panel categorises a device by its MELMELIA parameter, which it writes through the host's schematic server.
    /// </summary>
    public partial class OpenDftAssistantTests
    {
        private const string DftSheet =
            "[J1]\nPin.1=TDI\nPin.2=TDO\nPin.3=TMS\nPin.4=TCK\nPin.5=GND\n" +
            "[U1]\nMELMELIA=cpld.bsd\nPin.1=U1_TDI,Input\nPin.2=TDO,Output\nPin.3=TMS,Input\nPin.4=TCK,Input\nPin.5=GND,Power\n" +
            "[U2]\nComment=FPGA\nPin.1=TDI,Input\nPin.2=U1_TDI,Output\nPin.3=TMS,Input\nPin.4=TCK,Input\nPin.5=GND,Power\n";

        private string Sheet => File.ReadAllText(Path.Combine(m_dir, "Sheet1.SchDoc"));

        [Fact]
        public void AddJtagDevice_writes_the_BSDL_file_into_the_parts_MELMELIA_parameter_and_Generate_lists_it()
        {
            WriteProject(DftSheet);
            string bsdl = Path.Combine(m_dir, "fpga.bsd");
            File.WriteAllText(bsdl, "entity FPGA is end FPGA;\n");

            var output = new StringWriter();
            string devices = null;
            int exitCode = RunAssistant(output,
                dialog =>
                {
                    if (dialog.Text == "Add JTAG Device")
                    {
                        dialog.Controls.OfType<ComboBox>().Single().Text = "U2";
                        dialog.Controls.OfType<TextBox>().Single().Text = bsdl;
                        dialog.AcceptButton.PerformClick();
                    }
                },
                panel => Press(panel, "m_btnGenerate"),
                panel => Press(panel, "m_buttonAddJtag"),
                panel => Press(panel, "m_btnGenerate"),
                panel => devices = Rows(panel, "m_listViewJtagDevices"));

            Assert.Contains("[sch] Sheet1.SchDoc: U2 MELMELIA=fpga.bsd", output.ToString());
            Assert.EndsWith("[U2]\nComment=FPGA\nPin.1=TDI,Input\nPin.2=U1_TDI,Output\nPin.3=TMS,Input\nPin.4=TCK,Input\nPin.5=GND,Power\nMELMELIA=fpga.bsd\n", Sheet.Replace("\r\n", "\n"));
            Assert.True(File.Exists(Path.Combine(m_dir, "MELMELIA", "fpga.bsd")));
            Assert.Equal("U1 cpld.bsd; U2 fpga.bsd", devices);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void RemoveJtagDevice_sets_the_parts_MELMELIA_parameter_to_None_and_takes_it_off_the_list()
        {
            WriteProject(DftSheet);

            var output = new StringWriter();
            string devices = null;
            int exitCode = RunAssistant(output, dialog => { },
                panel => Press(panel, "m_btnGenerate"),
                panel =>
                {
                    ((ListView)Find(panel, "m_listViewJtagDevices")).Items[0].Selected = true;
                    Press(panel, "m_buttonRemoveJtag");
                },
                panel => devices = Rows(panel, "m_listViewJtagDevices"));

            Assert.Contains("[sch] Sheet1.SchDoc: U1 MELMELIA=None", output.ToString());
            Assert.Contains("[U1]\nMELMELIA=None\nPin.1=U1_TDI,Input\n", Sheet.Replace("\r\n", "\n"));
            Assert.Equal(string.Empty, devices);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void AssignPddFile_categorises_the_selected_passives_with_the_file_and_they_are_listed_as_categorised()
        {
            WriteProject(DftSheet + "[R1]\nComment=10k\nPin.1=TMS\nPin.2=VCC\n[R2]\nComment=10k\nPin.1=TCK\nPin.2=GND\n");
            string pdd = Path.Combine(m_dir, "pullup.pdd");
            File.WriteAllText(pdd, "CONNECTION LIST\nCONNECT 1 TO 2;\nEND;\n");
            // The file dialog opens in the desktop folder.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", m_dir);

            var output = new StringWriter();
            string uncategorised = null, categorised = null;
            bool assigning = false, assigned = false;
            int exitCode = RunAssistant(output,
                dialog =>
                {
                    Form files = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Select Passive Device File");
                    if (files != null)
                    {
                        // Its file name box: the one combo box that takes typing.
                        files.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = pdd;
                        files.AcceptButton.PerformClick();
                    }
                    else if (dialog.Text == "Uncategorised Devices" && !assigning)
                    {
                        var list = dialog.Controls.OfType<ListBox>().Single();
                        list.SelectedItems.Add("R1");
                        list.SelectedItems.Add("R2");
                        assigning = true;
                        var assign = dialog.Controls.OfType<Button>().Single(b => b.Text == "Assign PDD File...");
                        dialog.BeginInvoke(new Action(() => { assign.PerformClick(); assigned = true; }));
                    }
                    else if (dialog.Text == "Uncategorised Devices" && assigned)
                    {
                        uncategorised = string.Join(" ", dialog.Controls.OfType<ListBox>().Single().Items.Cast<string>());
                        dialog.CancelButton.PerformClick();
                    }
                    else if (dialog.Text == "Categorised Devices")
                    {
                        categorised = string.Join("; ", dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                            .Select(i => i.Text + " " + i.SubItems[1].Text));
                        dialog.CancelButton.PerformClick();
                    }
                },
                panel => Press(panel, "m_btnGenerate"),
                panel => Press(panel, "m_buttonUncategorisedDevices"),
                panel => Press(panel, "m_buttonCategorised"));

            Assert.Contains("[sch] Sheet1.SchDoc: R1 MELMELIA=pullup.pdd, R2 MELMELIA=pullup.pdd", output.ToString());
            Assert.True(File.Exists(Path.Combine(m_dir, "MELMELIA", "pullup.pdd")));
            Assert.DoesNotContain("R", uncategorised);
            Assert.Equal("R1 pullup.pdd; R2 pullup.pdd", categorised);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void ShowJtagAccess_shows_the_legend_and_the_host_stays_up()
        {
            WriteProject(DftSheet);

            var output = new StringWriter();
            string button = null;
            bool legend = false;
            int exitCode = RunAssistant(output, dialog => { },
                panel => Press(panel, "m_btnGenerate"),
                panel => Press(panel, "m_buttonJtagAccess"),
                panel =>
                {
                    button = Find(panel, "m_buttonJtagAccess").Text;
                    legend = Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Text == "JTAG Access");
                });

            // Shown, then hidden again when the host shuts down; the sheet stays as it was.
            Assert.Equal("Hide JTAG Access", button);
            Assert.True(legend);
            Assert.Equal(DftSheet, Sheet);
            Assert.Equal(0, exitCode);
        }
    }
}
