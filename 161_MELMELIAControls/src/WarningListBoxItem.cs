/*
 * An error list item for a warning. Its F1 help topic points to a page named from the warning id,
 * and its tool tip tells the user to press F1.
 */
using System.Windows.Forms;

using MELMELIA.Errors;
using MELMELIA.Help;

namespace MELMELIA.Controls
{
    public class WarningListBoxItem : ErrorListBoxItem
    {
        private Warning m_warning;

        public override HelpLocation HelpTopic
        {
            get
            {
                // Id 7 becomes "/warnings/W007.html", since the d3 format pads to at least three
                // digits.
                string helpFile = "/warnings/W" + ((int) m_warning.Id).ToString("d3") + ".html";
                return new HelpLocation(HelpFileName.Find("xjease.chm"), helpFile);
            }
        }

        public WarningListBoxItem(Warning warning, ToolTip tt) : base(warning, tt)
        {
            InitializeComponent();
            m_warning = warning;
            SetToolTip("Select and press F1 for more information");
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WarningListBoxItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "WarningListBoxItem";
            this.Size = new System.Drawing.Size(32767, 70);
            this.ResumeLayout(false);
        }

    }
}
