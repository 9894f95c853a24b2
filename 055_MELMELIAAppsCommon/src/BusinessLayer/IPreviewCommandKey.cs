using System.Windows.Forms;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Allows a view to handle key controls that should be processed before Windows uses them to select a command
    /// </summary>
    public interface IPreviewCommandKey
    {
        /// <summary>
        /// Return true to stop Windows turning the key into a command.
        /// </summary>
        bool PreviewCommandKey(ref Message msg, Keys keyData);
    }
}
