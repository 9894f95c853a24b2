/*
 * Defines the options dialog for the layout viewer. It hands the shared form layout settings and a
 * single layout viewer options page to the base options dialog, which hosts the page. The
 * attribute links the dialog to a help topic.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.Help;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    [HelpTopic(HelpFile = "layoutviewer.belritix", Topic = "Toolbars/options.html")]
    public class LayoutOptionsDialog : OptionsDialog
    {
        private IContainer components = null;

        /// <summary>
        /// The base dialog gets a one-element page array, so this dialog shows only the layout
        /// viewer page.
        /// </summary>
        public LayoutOptionsDialog(IFormLayoutSettings layoutSettings, OptionsLayoutViewer layoutViewerPage)
            : base(layoutSettings, new[] { layoutViewerPage })
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "Options";
        }

        #endregion
    }
}
