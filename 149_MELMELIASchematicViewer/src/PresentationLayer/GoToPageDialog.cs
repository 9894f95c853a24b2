/*
 * Lets the user pick a page to go to and exposes it through DocumentPage, which stays -1 if the
 * dialog is cancelled. One constructor serves a single fixed PDF with a known page count. The
 * other lists the controller's schematic files and reloads the page count from the controller's
 * PDF info whenever the selection changes. Enter in the page box or the OK button runs Accept,
 * which checks the typed number against m_pageMax and closes with OK only when a page other than
 * -1 results.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Settings;
using MELMELIA.Help;
using MELMELIA.IO;
using MELMELIA.SchematicViewer.BusinessLayer;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    [HelpTopic(@"schematicviewer.belritix", @"/Tools/gotopagedialog.html")]
    internal partial class GoToPageDialog : XJDialog
    {
        #region Fields

        private ISchematicViewerController m_schematicViewerController;
        /// <summary>
        /// Upper bound for the typed page, also shown in the "of N" label; the single-PDF
        /// constructor sets it once, while in schematic mode the selection handler sets it.
        /// </summary>
        private int m_pageMax;
        /// <summary>
        /// The schematic constructor leaves this true; only the single-PDF constructor clears it,
        /// which turns off controller lookups and Up/Down file cycling.
        /// </summary>
        private readonly bool m_isSchematic = true;

        #endregion

        #region Properties

        public int DocumentPage { get; private set; }

        #endregion

        #region Constructors

        private GoToPageDialog()
            : base(new NullFormLayoutSettings())
        {
            InitializeComponent();
            DocumentPage = -1;
        }

        public GoToPageDialog(string currentPdf, int pageMax)
            : this()
        {
            m_isSchematic = false;
            // Assigned before the selection below, because setting SelectedIndex to 0 fires the
            // selection handler, which writes this value into the "of N" label.
            m_pageMax = pageMax;
            m_comboBoxPdf.Items.AddRange(new object[] {currentPdf});
            m_comboBoxPdf.SelectedIndex = 0;
            m_comboBoxPdf.Enabled = false;
        }

        /// <summary>
        /// For schematic viewer
        /// </summary>
        public GoToPageDialog(MelmeliaFile currentPdf, ISchematicViewerController schematicController)
            : this()
        {
            // Stored first because adding items and setting SelectedIndex fire the selection
            // handler, which reads the controller's PDF info.
            m_schematicViewerController = schematicController;
            m_comboBoxPdf.Items.AddRange(m_schematicViewerController.SchematicFiles.ToArray());
            m_comboBoxPdf.SelectedIndex =
                m_schematicViewerController.SchematicFiles.IndexOf(currentPdf);

            if (m_schematicViewerController.SchematicFiles.Count() == 1)
            {
                m_comboBoxPdf.Enabled = false;
            }
        }

        #endregion

        #region Methods

        #region Private

        private int GetDocumentPageNumber()
        {
            try
            {
                // An empty or non-numeric box throws FormatException, and a value beyond Int32
                // throws OverflowException; both are reported below. For example, "0", or "12"
                // with m_pageMax 10, fails the range test instead.
                int selectedPageInPdf = Convert.ToInt32(m_textBoxPageNumber.Text);

                if ((selectedPageInPdf < 1) || (selectedPageInPdf > m_pageMax))
                {
                    CannotNavigateToPage("The page number entered does not exist.");
                }
                else if (m_isSchematic)
                {
                    // Hands the selected file name and the page within that PDF to the controller
                    // and returns the page number it gives back.
                    return m_schematicViewerController.PdfInfo.GetPage(m_comboBoxPdf.SelectedItem.ToString(),
                        selectedPageInPdf);
                }
                else
                {
                    return selectedPageInPdf;
                }
            }
            catch (FormatException)
            {
                CannotNavigateToPage($"{m_textBoxPageNumber.Text} is not a valid page number.");
            }
            catch (OverflowException)
            {
                CannotNavigateToPage("The page number entered does not exist.");
            }

            // Reached on every failure path after the message box, so Accept keeps the dialog
            // open.
            return -1;
        }

        private void CannotNavigateToPage(string message)
        {
            DialogBoxHelper.Show(() =>
                MessageBox.Show(this, $"Cannot navigate to page: {message}", "Unable to Navigate to Page",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand));
        }

        private void m_comboBoxPdf_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_isSchematic)
            {
                Pdf selectedPdf = m_schematicViewerController.PdfInfo.GetPdfInfo(m_comboBoxPdf.SelectedItem.ToString());
                // Keeps the range check and label in step with the file now chosen.
                m_pageMax = selectedPdf.PageCount;
            }

            m_labelTotalPages.Text = $"of {m_pageMax}";
        }

        private void m_textBoxPageNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                Accept();
            }

            if (m_isSchematic)
            {
                if (e.KeyData == Keys.Up)
                {
                    // Stops at the first file; the index change refreshes m_pageMax through the
                    // selection handler.
                    if (m_comboBoxPdf.SelectedIndex > 0)
                    {
                        m_comboBoxPdf.SelectedIndex--;
                    }
                }

                if (e.KeyData == Keys.Down)
                {
                    if (m_comboBoxPdf.SelectedIndex < m_schematicViewerController.SchematicFiles.Count() - 1)
                    {
                        m_comboBoxPdf.SelectedIndex++;
                    }
                }
            }
        }

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void Accept()
        {
            DocumentPage = GetDocumentPageNumber();

            // -1 marks a rejected entry, whether it came from validation or from the controller
            // lookup.
            if (DocumentPage != -1)
            {
                DialogResult = DialogResult.OK;
                Close();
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
