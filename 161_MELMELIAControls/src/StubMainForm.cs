/*
 * A plain Form implementing IMainForm by forwarding IsDisposed.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class StubMainForm : Form, IMainForm
    {
        bool IMainForm.IsDisposed => IsDisposed;
    }
}
