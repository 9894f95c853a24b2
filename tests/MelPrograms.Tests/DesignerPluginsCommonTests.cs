using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.IO;
using Xunit;

namespace MelPrograms.Tests
{
    /// <summary>The designer side of a plug-in: a board read from a design, turned into a netlist file.</summary>
    public partial class DesignerPluginsCommonTests
    {
        [Fact]
        public void Builder_writes_the_design_as_a_netlist_file()
        {
            string dir = Path.Combine(Path.GetTempPath(), "designer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var board = new Board("Main");
                board.Connect("TCK", ("U1", "1"), ("R1", "1"));
                board.Connect("GND", ("U1", "2"), ("R1", "2"));
                var builder = new Builder(board);

                string netlist = builder.Build(new BaseIoContext(dir), null, true, true);

                Assert.Equal(Path.Combine(dir, "Main.net"), netlist);
                string text = File.ReadAllText(netlist);
                Assert.Contains("TCK", text);
                Assert.Contains("R1", text);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Registration_is_stored_only_when_the_server_accepts_it()
        {
            var registration = new Registration();
            try
            {
                Assert.True(registration.IsRegistrationRequired());

                Assert.Equal("Company e-mail needed", registration.Submit("Company e-mail needed\r\n"));
                Assert.True(registration.IsRegistrationRequired());

                Assert.Null(registration.Submit("ok"));
                Assert.False(registration.IsRegistrationRequired());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(registration.Key, false);
            }
        }

        /// <summary>
        /// The registration dialog, OK with the details filled in and no server to take them: the submission's error is
        /// left on the status line, after its progress, and the dialog stays open.
        /// </summary>
        [Fact]
        public void Registration_dialog_shows_the_submissions_error_last_and_stays_open()
        {
            bool pressed = false;
            string status = null;
            var result = DialogResult.OK;
            using (var dialog = new RegistrationDialog())
            {
                dialog.Populate(new Registration(), "Check Chain");
                TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
                boxes[1].Text = "Ann";
                boxes[2].Text = "Lee";
                boxes[4].Text = "ann@example.com";
                dialog.Controls.OfType<CheckBox>().Single().Checked = true;
                var user = new Timer { Interval = 100 };
                user.Tick += (s, e) =>
                {
                    if (!pressed)
                    {
                        pressed = true;
                        ((Button)dialog.AcceptButton).PerformClick();
                        return;
                    }
                    user.Stop();
                    status = dialog.Controls.OfType<Label>().Last().Text;
                    result = dialog.DialogResult;
                    dialog.Close();
                };
                user.Start();
                dialog.ShowDialog();
            }

            Assert.Equal("Unable to communicate with the MELMELIA server.", status);
            Assert.Equal(DialogResult.None, result);
        }

        private class Registration : RegistrationBase
        {
            private readonly int m_port = CrashReporterTests.FreePort();

            public string Key { get; } = @"Software\MELMELIA\Tests\" + Guid.NewGuid().ToString("N");
            public override string CompanyName => "Test";
            protected override bool DesignerRegistrationRequired => true;
            protected override string RegistryKey => Key;
            protected override string RegisterAddress => $"http://127.0.0.1:{m_port}/register.php";

            /// <summary>Submits the form to a local server that answers with the given text; returns the error message.</summary>
            public string Submit(string answer)
            {
                using (var listener = new HttpListener())
                {
                    listener.Prefixes.Add($"http://127.0.0.1:{m_port}/");
                    listener.Start();
                    Task server = Task.Run(() =>
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = System.Text.Encoding.UTF8.GetBytes(answer);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    });
                    SubmitDetails(new Progress<Progress>(_ => { }), new RegistrationDetails("Dr", "Ann", "Lee", "Engineer",
                        "ann@example.com", "example.com", "1", "UK", true), out bool success, out string error);
                    server.Wait(TimeSpan.FromSeconds(10));
                    Assert.Equal(error == null, success);
                    return error;
                }
            }
        }

        private class Builder : NetlistBuilderBase
        {
            private readonly IDesignerBoard m_board;

            public Builder(IDesignerBoard board) : base(new DesignerPluginNetlistWriter())
            {
                m_board = board;
            }

            public override string FormatDescription => "Test design";

            public override string Build(IIoContext ioContext, IProgress<Progress> progress, bool updateBoard, bool generateNetlist)
                => BuildCore(ioContext, progress, updateBoard, generateNetlist);

            public override void GenerateDesignerBoard(IProgress<Progress> progress) => DesignerBoard = m_board;
        }

        private class Board : DesignerBoardBase
        {
            public Board(string name) : base(name) { }

            public void Connect(string netName, params (string reference, string number)[] pins)
            {
                var net = new Net(netName);
                m_netDictionary[netName] = net;
                foreach (var (reference, number) in pins)
                {
                    if (!m_componentDictionary.TryGetValue(reference, out IDesignerComponent component))
                        m_componentDictionary[reference] = component = new Component(reference);
                    var pin = new Pin(number, net, reference);
                    ((Component)component).PinList.Add(pin);
                    net.PinList.Add(pin);
                }
            }
        }

        private class Net : DesignerNetBase
        {
            public Net(string name) { Name = name; }
            public List<IDesignerPin> PinList { get; } = new List<IDesignerPin>();
            public override bool IsPowerNet => IsPowerName();
            public override bool IsGroundNet => IsGroundName();
            public override IEnumerable<string> LineIds => Enumerable.Empty<string>();
            public override IEnumerable<IDesignerPin> Pins => PinList;
        }

        private class Component : IDesignerComponent
        {
            public Component(string reference) { Reference = reference; }
            public List<IDesignerPin> PinList { get; } = new List<IDesignerPin>();
            public string Reference { get; }
            public string Description => "";
            public string Value => "";
            public string CategorisationString => "";
            public string LogicalReference => Reference;
            public IEnumerable<IDesignerPin> Pins => PinList;
            public IDesignerPin GetPin(string pinNumber) => PinList.FirstOrDefault(p => p.Number == pinNumber);
        }

        private class Pin : IDesignerPin
        {
            public Pin(string number, IDesignerNet net, string reference) { Number = number; Net = net; ComponentReference = reference; }
            public string Number { get; }
            public IDesignerNet Net { get; }
            public string ComponentReference { get; }
        }
    }
}
