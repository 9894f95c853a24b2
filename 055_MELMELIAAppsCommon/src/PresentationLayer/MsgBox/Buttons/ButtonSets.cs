using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
    /// <summary>A single OK button, laid out as the two- and three-button rows are.</summary>
    internal class ButtonsOk : ButtonsControl
    {
        public ButtonsOk()
        {
            var button = new Button
            {
                Anchor = AnchorStyles.Right,
                Location = new Point(3, 4),
                Size = new Size(75, 23),
                Text = ButtonDetails.OK.Text,
                DialogResult = ButtonDetails.OK.Result,
                UseVisualStyleBackColor = true,
            };
            button.Click += (sender, e) => OnButtonClicked(button.DialogResult);
            Controls.Add(button);
            MinimumSize = new Size(81, 30);
            Size = MinimumSize;
        }
    }

    internal class ButtonsOkCancel : DoubleMessageBoxButtonControl
    {
        public ButtonsOkCancel()
            : base(ButtonDetails.OK, ButtonDetails.Cancel)
        {
        }
    }

    internal class ButtonsYesNo : DoubleMessageBoxButtonControl
    {
        public ButtonsYesNo()
            : base(ButtonDetails.Yes, ButtonDetails.No)
        {
        }
    }

    internal class ButtonsRetryCancel : DoubleMessageBoxButtonControl
    {
        public ButtonsRetryCancel()
            : base(ButtonDetails.Retry, ButtonDetails.Cancel)
        {
        }
    }

    internal class ButtonsYesNoCancel : TripleMessageBoxButtonControl
    {
        public ButtonsYesNoCancel()
            : base(ButtonDetails.Yes, ButtonDetails.No, ButtonDetails.Cancel)
        {
        }
    }
}
