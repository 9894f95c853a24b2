/*
 * Shows one PDF file in a docked view built on ViewBase. The constructor builds the designer
 * controls, hands the hidden tool strip and menu to the base class to merge, and keeps the path,
 * which also becomes the title. LoadPdf must be called afterwards to open the file. Text search is
 * activated when controls initialise and again from the Ctrl+F menu item.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls;
using MELMELIA.IO;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    internal partial class PdfView : ViewBase
    {
        private readonly string m_pdfPath;

        /// <summary>
        /// Initialises the merged tool strip and menu, and the title.
        /// </summary>
        /// <param name="commandKeyProcessor">Parameter can be null but the parent DockPanelView must implement <see cref="IGlobalCommandKeyProcessor"/>
        /// if this is to be handled.</param>
        public PdfView(string pdfPath, IGlobalCommandKeyProcessor commandKeyProcessor)
            : base(commandKeyProcessor)
        {
            InitializeComponent();

            MergeToolStrip(m_mergeToolStrip);
            MergeMenu(m_mergeMenuStrip);

            Text = pdfPath;
            m_pdfPath = pdfPath;
        }

        public void LoadPdf()
        {
            // The file object for the stored path is passed to LoadPdfs through Singleton.
            LoadPdfs(((IIoContext)BaseIoContext.Default).CreateFile(m_pdfPath, MelmeliaFileType.SchematicDocument).Singleton());
        }

        /// <summary>
        /// A focused search box also counts as text editing; the null check covers the time before
        /// it exists.
        /// </summary>
        protected override Boolean EditingText => base.EditingText || (m_textSearchControl != null && m_textSearchControl.Focused);

        protected override void m_pageToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            DockPanel.FindForm().InvokeWithModalDialogs(() =>
            {
                // The page is only changed on OK with a page other than -1.
                using (var dialog = new GoToPageDialog(m_pdfPath, m_viewer.PageCount))
                    if (dialog.ShowDialog(this) == DialogResult.OK && dialog.DocumentPage != -1)
                        m_viewer.PageNumber = dialog.DocumentPage;
            });
        }

        protected override void InitialiseControls()
        {
            base.InitialiseControls();
            ActivateSearch(m_textSearchControl);
        }

        private void textSearchToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Focus moves to the search box before the search is activated.
            m_textSearchControl.Focus();
            ActivateSearch(m_textSearchControl);
        }
    }
}
