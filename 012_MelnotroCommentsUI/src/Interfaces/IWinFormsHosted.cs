/*
 * Exposes the Windows Forms UserControl through which an implementer is hosted.
 */
using System.Windows.Forms;

namespace Melnotro.Comments.UI.Interfaces
{
    public interface IWinFormsHosted
    {
        UserControl HostControl { get; }
    }
}
