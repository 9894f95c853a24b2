/*
 * Read-only settings for a message box that shows an image, using the Windows Forms button and
 * icon types.
 */
using System.Windows.Forms;
using MELMELIA.Runtime;

namespace MELMELIA.XJEase.Runtime
{
    public interface IImageMessageBoxParams
    {
        MessageBoxButtons Buttons { get; }
        MessageBoxIcon Icon { get; }
        MessageBoxImageBase Image { get; }
        string Message { get; }
        string Title { get; }

        bool ShowControlBox { get; }
    }
}
