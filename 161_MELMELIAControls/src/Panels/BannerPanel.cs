/*
 * A hidden, top-docked strip that shows one label of text and is styled in a single call from a
 * BannerProperties value. When wrapping is on, the label's width is capped to the panel's width at
 * each resize, so the auto-sized label grows taller instead of wider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls.Panels
{
    public struct BannerProperties
    {
        public Font Font { get; }
        public string Text { get; }
        public Color BackColour { get; }
        public Color ForeColour { get; }
        public bool StartVisible { get; }
        public bool WrapText { get; }

        public BannerProperties(string text, Color foreColour, Color backColour, Font font, bool startVisible, bool wrapText)
        {
            Text = text;
            ForeColour = foreColour;
            BackColour = backColour;
            Font = font;
            StartVisible = startVisible;
            WrapText = wrapText;
        }

        /// <summary>
        /// The default struct has null text and font, Color.Empty colours, is hidden and does not
        /// wrap. SetProperties keeps the label's current font when Font is null.
        /// </summary>
        public static BannerProperties Empty => new BannerProperties();

        public static BannerProperties CreateForWarning(string text, bool wrapText = true, bool startVisible = false)
        {
            // Uses the system info background and control-text colours; wrapping is on and the
            // banner is hidden by default.
            return new BannerProperties(text, SystemColors.ControlText, SystemColors.Info, new Font("Microsoft Sans Serif", 9.75F), startVisible, wrapText);
        }
    }

    public class BannerPanel : Panel
    {
        private bool m_wrapText;

        /// <summary>
        /// The text is stored on the label, not on the panel, so reads and writes go to what is
        /// displayed.
        /// </summary>
        public override string Text
        {
            get { return m_bannerLabel.Text; }
            set { m_bannerLabel.Text = value; }
        }

        public BannerPanel()
        {
            InitializeComponent();

            DoubleBuffered = true;
            Dock = DockStyle.Top;
            Visible = false;
        }

        public void SetProperties(BannerProperties properties)
        {
            BackColor = properties.BackColour;
            ForeColor = properties.ForeColour;
            if (properties.Font != null)
            {
                m_bannerLabel.Font = properties.Font;
            }
            Text = properties.Text;
            m_wrapText = properties.WrapText;
            // A change to wrapping takes effect at the next size change, not here.
            Visible = properties.StartVisible;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (m_wrapText)
            {
                // A height of 0 leaves the height unlimited, so the auto-sized label wraps at the
                // panel width and grows taller.
                m_bannerLabel.MaximumSize = new Size(Width, 0);
            }
            
            base.OnSizeChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_bannerLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_bannerLabel
            // 
            this.m_bannerLabel.AutoSize = true;
            this.m_bannerLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_bannerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_bannerLabel.Location = new System.Drawing.Point(0, 0);
            this.m_bannerLabel.Name = "m_bannerLabel";
            this.m_bannerLabel.Padding = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_bannerLabel.Size = new System.Drawing.Size(76, 33);
            this.m_bannerLabel.TabIndex = 0;
            this.m_bannerLabel.Text = "Banner text...";
            this.m_bannerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BannerPanel
            // 
            this.AutoSize = true;
            this.Controls.Add(this.m_bannerLabel);
            this.Name = "BannerPanel";
            this.Size = new System.Drawing.Size(79, 33);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components = null;
        private System.Windows.Forms.Label m_bannerLabel;

        #endregion
    }
}
