/*
 * Shows error messages either in the designer or in a plugin message box. It also asks questions
 * that return a DialogResult and holds the parent main form.
 */
using System.Windows.Forms;

using MELMELIA.Controls;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface IDesignerMessages {
        IMainForm Parent { get; set; }
        void DisplayErrorInDesigner(string message, string header);
        void DisplayErrorInPluginMessageBox(string message, string header);
        DialogResult DisplayQuestionInPluginMessageBox(string message, string header);
    }
}
