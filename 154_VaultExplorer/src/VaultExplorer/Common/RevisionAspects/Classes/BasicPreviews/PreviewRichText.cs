/*
 * Shows an RTF file read-only in a RichTextBox. The box sits in a content control inside a padded,
 * bordered parent control, which is what callers receive. UpdateView clears the box, records the
 * path and loads the file only if it exists, so a missing file leaves the box empty.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    public class PreviewRichText : IPreview
    {
        private RichTextBox richTextBox;
        private string modelPath;

        public UserControl ContentControl { get; set; }
        public UserControl ParentUserControl { get; set; }

        public PreviewRichText()
        {
            ParentUserControl = new UserControl();
            ParentUserControl.Paint += ParentUserControl_Paint;

            ContentControl = new UserControl();
            richTextBox = new RichTextBox();
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.ReadOnly = true;
            ContentControl.Controls.Add(richTextBox);
            ContentControl.Dock = DockStyle.Fill;

            ParentUserControl.Controls.Add(ContentControl);
            // The one-pixel padding leaves room for the border drawn by ParentUserControl_Paint.
            ParentUserControl.Padding = new Padding(1);
        }

        public void UpdateView(string modelPath, string componentName)
        {
            ClearView();
            this.modelPath = modelPath;

            if (File.Exists(modelPath))
            {
                // RichTextBox.LoadFile with a path reads the file as RTF; content that is not RTF
                // makes it throw.
                richTextBox.LoadFile(modelPath);
            }
        }

        public UserControl GetControl()
        {
            return ParentUserControl;
        }

        public void ClearView()
        {
            richTextBox.Clear();
        }

        /// <summary>
        /// Parameters are ignored by this preview.
        /// </summary>
        public void SetParameters(string args)
        {
        }

        private void ParentUserControl_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
