/*
 * Modal form that shows the license agreement, loaded as RTF from resources.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.Dialogs
{
    public partial class EulaDialog : Form
    {
        public EulaDialog()
        {
            InitializeComponent();
            m_eulaTextBox.Rtf = Properties.Resources.EULA;
        }
    }
}
