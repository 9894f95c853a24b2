using System.Drawing;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.Controls.Lists;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Lists the constant pins recorded by the analyser and asks whether to make them the project's
    /// constant pins (Yes), discard them (No) or leave them (Cancel).
    /// </summary>
    public class ConvertAnalyserPinsDialog : Form
    {
        public ConvertAnalyserPinsDialog(IConvertAnalyserPinsController controller)
        {
            Text = "Constant Pins from the Analyser";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(460, 320);

            var message = new Label
            {
                Dock = DockStyle.Top,
                Height = 40,
                Padding = new Padding(6),
                Text = "The analyser recorded these constant pins. Add them to the project's constant pins?",
            };
            var pins = new MELMELIA.Controls.Lists.ModelListView { Dock = DockStyle.Fill, Model = controller.GetSetOfAnalyserPins() };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(new Button { Text = "&Discard", DialogResult = DialogResult.No });
            buttons.Controls.Add(new Button { Text = "&Add", DialogResult = DialogResult.Yes });
            CancelButton = cancel;

            Controls.Add(pins);
            Controls.Add(message);
            Controls.Add(buttons);
        }
    }
}
