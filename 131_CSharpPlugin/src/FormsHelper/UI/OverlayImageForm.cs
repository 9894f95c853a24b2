/*
 * Borderless, topmost overlay that shows an image without taking focus or input. LimeGreen is the
 * transparency key, so only the image's own pixels show. StartPosition is Manual, so the caller
 * must set Location.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CSharpPlugin.FormsHelper.UI
{
    public class OverlayImageForm : Form
    {
        private const int WS_POPUP = unchecked((int)0x80000000);
        private const int WS_DISABLED = unchecked((int)0x08000000);
        private PictureBox picBox;

        public OverlayImageForm(Image img)
        {
            InitializeComponent(img);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var createParams = base.CreateParams;
                //Use WS_DISABLED value combined with WS_POPUP.
                createParams.Style = WS_POPUP | WS_DISABLED;
                return createParams;
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void InitializeComponent(Image img)
        {
            this.SuspendLayout();

            this.BackColor = Color.LimeGreen;
            this.TransparencyKey = Color.LimeGreen;
            this.ShowInTaskbar = false;
            this.Visible = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;

            this.picBox = new PictureBox();
            this.picBox.BackColor = Color.Transparent;
            this.picBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picBox.Image = img;
            this.Controls.Add(this.picBox);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
