/*
 * Places a DevExpress MemoEdit, docked to fill, inside the rounded border drawn by
 * BaseRoundedEdit, so the base Padding keeps the memo off the border line. The fill color follows
 * the memo's read-only or normal appearance, and ReadOnly reads and writes the memo's own flag.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Melnotro.Controls.Custom
{
    public class RoundedMemo : BaseRoundedEdit
    {
        private System.ComponentModel.IContainer components = null;

        private MemoEdit mainControl;

        public RoundedMemo()
        {
            this.InitializeComponent();
        }

        protected override Color GetControlColor()
        {
            // Choosing the color by read-only state lets the rounded fill match the memo's current
            // background.
            if (this.mainControl.ReadOnly)
            {
                return this.mainControl.Properties.AppearanceReadOnly.BackColor;
            }
            else
            {
                return this.mainControl.Properties.Appearance.BackColor;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return this.mainControl.ReadOnly;
            }
            set
            {
                // Forwards to the memo, so the base class never stores a separate value.
                this.mainControl.ReadOnly = value;
            }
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
            this.mainControl = new MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.mainControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // mainControl
            // 
            this.mainControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainControl.Location = new System.Drawing.Point(1, 1);
            this.mainControl.Name = "mainControl";
            this.mainControl.Properties.ScrollBars = ScrollBars.None;
            this.mainControl.Size = new System.Drawing.Size(485, 37);
            this.mainControl.TabIndex = 0;
            // 
            // RoundedMemo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainControl);
            this.Name = "RoundedMemo";
            ((System.ComponentModel.ISupportInitialize)(this.mainControl.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
