/*
 * Asks how a new tab should open: all boards, one board chosen by name from the supplied
 * controllers, or a PDF file picked with the browse button. PopulateControls sets the starting
 * choice from how many controllers exist. The radio handlers enable the matching inputs, and the
 * OK handler checks the choice before closing with OK. Callers then read OpenAllBoards, OpenBoard,
 * PdfFilePath or SchematicViewerController.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Settings;
using MELMELIA.Help;
using MELMELIA.SchematicViewer.BusinessLayer;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    [HelpTopic(@"schematicviewer.belritix", @"/Tools/openschematicdialog.html")]
    internal partial class NewTabDialog : XJDialog
    {
        #region Fields

        private StringKeyList<ISchematicViewerController> m_schematicControllers;
        private readonly IFileDialogFactory m_fileDialogFactory;

        #endregion

        #region Properties

        public bool OpenAllBoards => m_loadAllBoardsRadio.Checked;

        public bool OpenBoard => m_loadBoardRadio.Checked;

        public string PdfFilePath => m_pdfPath.Text;

        /// <summary>
        /// Finds the controller whose key matches the board name shown in the selector, so it
        /// depends on a board being selected.
        /// </summary>
        public ISchematicViewerController SchematicViewerController =>
            m_schematicControllers[m_schematicControllers.FindIndex(m_schematicSelector.SelectedItem as string)];

        #endregion

        #region Constructors

        public NewTabDialog(StringKeyList<ISchematicViewerController> availableSchematics,
            IFileDialogFactory fileDialogFactory)
            : base(new NullFormLayoutSettings())
        {
            InitializeComponent();

            m_schematicControllers = availableSchematics;
            m_fileDialogFactory = fileDialogFactory;

            PopulateControls();
        }

        #endregion

        #region Methods

        #region Private

        private void PopulateControls()
        {
            if (m_schematicControllers.Count > 0)
            {
                m_schematicSelector.Items.AddRange(m_schematicControllers.Select(controller => controller.BoardName)
                    .ToArray());
                m_schematicSelector.SelectedItem = m_schematicControllers.First().BoardName;

                // With several boards the default is to load all of them; with exactly one, the
                // chained assignment checks the single-board option and enables its selector. For
                // example, 3 boards leave all-boards checked and the selector disabled.
                m_loadAllBoardsRadio.Checked = m_schematicSelector.Items.Count > 1;
                m_loadBoardRadio.Checked = m_schematicSelector.Enabled = !m_loadAllBoardsRadio.Checked;

                m_loadPdfRadio.Checked = false;
                m_pdfPath.Enabled = false;
                m_browse.Enabled = false;
            }
            else
            {
                m_schematicSelector.Enabled = false;
                m_loadAllBoardsRadio.Checked = false;
                m_loadAllBoardsRadio.Enabled = false;
                m_loadBoardRadio.Checked = false;
                m_loadBoardRadio.Enabled = false;
                // With no boards, the PDF option is the only one possible, so it is checked and
                // then disabled to keep the user on it.
                m_loadPdfRadio.Checked = true;
                m_loadPdfRadio.Enabled = false;
                m_pdfPath.Enabled = true;
                m_browse.Enabled = true;
            }
        }

        private void CannotOpenTab(string errorMessage)
        {
            DialogBoxHelper.Show(() =>
                MessageBox.Show(this, $"Cannot open tab: {errorMessage}", "Cannot Open Tab", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand));
        }

        private void m_loadBoardRadio_CheckedChanged(object sender, EventArgs e)
        {
            m_schematicSelector.Enabled = m_loadBoardRadio.Checked;
        }

        private void m_loadPdfRadio_CheckedChanged(object sender, EventArgs e)
        {
            m_pdfPath.Enabled = m_loadPdfRadio.Checked;
            m_browse.Enabled = m_loadPdfRadio.Checked;
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            if (OpenBoard && m_schematicSelector.SelectedItem == null)
            {
                CannotOpenTab("No board has been selected.");
            }
            else if (!OpenBoard && !OpenAllBoards && !File.Exists(m_pdfPath.Text))
            {
                // File.Exists returns false for an empty path, so pressing OK before browsing is
                // refused here.
                CannotOpenTab($"The file '{m_pdfPath.Text}' does not exist.");
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void m_browse_Click(object sender, EventArgs e)
        {
            // The using block disposes the file dialog. The path box is read-only, so this is the
            // only way to fill it, and a cancelled browse keeps the earlier path.
            using (OpenFileDialog dialog = m_fileDialogFactory.GetOpenDialog("Open", FileDialogType.PDF))
            {
                if (DialogBoxHelper.Show(this, dialog) == DialogResult.OK)
                {
                    m_pdfPath.Text = dialog.FileName;
                }
            }
        }

        private void m_helpBtn_Click(object sender, EventArgs e)
        {
            this.HandleHelp();
        }

        #endregion

        #endregion
    }
}
