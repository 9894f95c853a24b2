using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>Common base of the MELMELIA forms and dialogs.</summary>
    public class XJFormBase : Form
    {
    }

    /// <summary>Common base of the MELMELIA user controls.</summary>
    public class XJUserControl : UserControl
    {
    }
}
