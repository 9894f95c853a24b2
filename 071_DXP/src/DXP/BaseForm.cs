using System.Windows.Forms;

namespace DXP
{
    /// <summary>The host's base of the windows plug-ins show (forms hosting their views).</summary>
    public class BaseForm : Form
    {
    }
}
