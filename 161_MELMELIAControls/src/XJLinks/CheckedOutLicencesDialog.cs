/*
 * Shows a close-only dialog around a grid that is autowired, limited to one selected row and sized
 * to its cells before it gets the module.
 */
using System.Windows.Forms;
using MELMELIA.Controls.XJLinks;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
    internal partial class CheckedOutLicencesDialog : Form
    {
        public delegate CheckedOutLicencesDialog Factory( AuthModule module );
        public CheckedOutLicencesDialog( AuthModule module, IAutowirer autowirer )
        {
            InitializeComponent();
            // Wiring must follow InitializeComponent, since m_grid is only created there.
            autowirer.Wire( m_grid );

            m_grid.Selection.EnableMultiSelection = false;
            m_grid.AutoSizeCells();

            m_grid.Module = module;
        }
    }
}
