/*
 * Extends the DevExpress drop-down button so its text switches to a gray while disabled and back
 * to the last chosen color when enabled again. The ForeColor setter remembers every value other
 * than DisabledColor, and OnEnabledChanged swaps between that remembered color and DisabledColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraEditors;

namespace Melnotro.Controls.DropDownButton
{
    public class ExDropDownButton : DevExpress.XtraEditors.DropDownButton
    {
        private Color foreColorBackup;
        private System.ComponentModel.IContainer components = null;

        public Color DisabledColor { get; set; }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                // Skipping DisabledColor keeps the saved color from being overwritten when
                // OnEnabledChanged assigns the disabled color.
                if(value != this.DisabledColor)
                {
                    this.foreColorBackup = value;
                }
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Runs the base handling first, then swaps the color through the ForeColor setter.
            base.OnEnabledChanged(e);

            if(this.Enabled)
            {
                this.ForeColor = this.foreColorBackup;
            }
            else
            {
                this.ForeColor = this.DisabledColor;
            }
        }

        public ExDropDownButton()
        {
            this.InitializeComponent();

            // Default color applied while the button is disabled.
            this.DisabledColor = ColorTranslator.FromHtml("#A0A0A0");
        }

        public ExDropDownButton(IContainer container)
        {
            // Adding the button to the container means it is disposed along with the container.
            container.Add(this);

            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
