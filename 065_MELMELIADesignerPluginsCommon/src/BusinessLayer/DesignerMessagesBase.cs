using System.Windows.Forms;

using MELMELIA.Controls;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    /// <summary>
    /// Plug-in message boxes, owned by the plug-in's main form when one is set; each designer decides how
    /// errors are shown inside the design tool.
    /// </summary>
    public abstract class DesignerMessagesBase : IDesignerMessages
    {
        public IMainForm Parent { get; set; }

        public abstract void DisplayErrorInDesigner(string message, string header);

        public void DisplayErrorInPluginMessageBox(string message, string header)
        {
            MessageBox.Show(Parent, message, header, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public DialogResult DisplayQuestionInPluginMessageBox(string message, string header)
        {
            return MessageBox.Show(Parent, message, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
