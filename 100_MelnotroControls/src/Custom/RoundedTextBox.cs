/*
 * Hosts a borderless TextEdit in the rounded base control, passes Text and ReadOnly through, and
 * reports the back color that matches the editor's current mode.
 */
using System.Drawing;

namespace Melnotro.Controls.Custom
{
    public partial class RoundedTextBox : BaseRoundedEdit
    {
        public RoundedTextBox()
        {
            InitializeComponent();
        }

        protected override Color GetControlColor()
        {
            // Read-only editors use AppearanceReadOnly's back color, so after ReadOnly changes the
            // base gets the color the inner editor actually shows.
            return mainControl.ReadOnly ?
                mainControl.Properties.AppearanceReadOnly.BackColor :
                mainControl.Properties.Appearance.BackColor;
        }

        protected override int GetLeftRightPadding()
        {
            return 2;
        }

        protected override int GetTopBottomPadding()
        {
            return 2;
        }

        public string Text
        {
            get { return mainControl.Text; }
            set { mainControl.Text = value; }
        }

        public override bool ReadOnly
        {
            get { return mainControl.ReadOnly; }
            set { mainControl.ReadOnly = value; }
        }
    }
}
